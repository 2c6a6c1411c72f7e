using UnityEngine;

/// <summary>
/// Spawns a copy of the prefab every span seconds while spinning. When shot is true, spawning
/// pauses whenever the object is off screen.
/// </summary>
public class Ballet : MonoBehaviour
{
    //生成物を入れる
    public GameObject game;
    //回転速度を入れる
    public float rotateSp;
    //何秒行く
    public float span;
    //弾かビームか
    public bool shot = false;

    //逆回転する時の為の値
    int rotateDir = 1;

    //ゲームオブジェクトが生成し続けないようにする為の変数
    bool paused = true;

    //ゲームオブジェクト格納用変数
    GameObject go;

    //タイマー用変数
    float delta = 0;

    //ベクトル格納用変数
    Vector3 vector;

    // Start is called before the first frame update
    void Start()
    {
        // A beam starts spawning immediately. A shot waits until it first becomes visible.
        if(!shot)
        {
            //beamの時に出るまで時間がかかるので
            paused = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //出てきてない時
        if (paused == false)
        {
            // The timer only advances while active, so time spent off screen does not carry over.
            delta += Time.deltaTime;

            //回転速度、回転方向で決めて回転
            transform.Rotate(0, 0, rotateSp * rotateDir * 1 * Time.deltaTime);

            //生成と弾く場合
            if (span <= delta)
            {
                //生成するのとその座標、回転の設定
                go = Instantiate(game);
                go.transform.position = transform.position;
                vector = transform.rotation.eulerAngles;
                // Subtracting 90 degrees makes the spawned object's +x axis match this object's
                // current up direction.
                vector = vector - new Vector3(0, 0, 90);
                go.transform.rotation = Quaternion.Euler(vector);

                // The timer resets to zero instead of subtracting span, so a long frame does not
                // trigger a second spawn.
                delta = 0;
            }
        }
    }

    //出てきた時
    void OnBecameVisible()
    {
        paused = false;
    }

    //この後このオブジェクト消えた時
    void OnBecameInvisible()
    {
        if (shot)
        {
            // Only shots stop spawning when they leave view. Beams keep spawning off screen.
            paused = true;
        }
    }
}
