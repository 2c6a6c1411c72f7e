using UnityEngine;

/// <summary>
/// Player controller. W and S thrust, A and D rotate, left click dashes, and holding right click
/// turns off the collider so the player passes through blocks.
/// </summary>
public class PlayerMove : MonoBehaviour
{
    //移動速度
    public float speed = 3f;
    //回転速度
    public float rotateSp = 3f;
    //ダッシュの威力
    public float dashSp = 30f;

    //スプライトの配列
    public Sprite[] sprites = new Sprite[3];

    //終わっていいか
    public bool a = true;

    //曲の後半かどうか
    public bool touch = true;

    //次の曲になった時間
    float span = 0.5f;
    //タイマー用変数
    float delta = 0;

    //方向用変数、BoxColliderを持ってくる用
    float h;
    float v;
    BoxCollider2D boxCollider;

    //力を加えたりするのに必要
    Rigidbody2D rigidbody2;

    //ゲームオブジェクト格納用変数
    GameObject gauge;
    GameObject manager;
    GameObject mainCamera;

    //カメラをずらす
    float muffle = 0;
    float t = 0;

    /// <summary>
    /// This requires a BoxCollider2D, a Rigidbody2D, an Image with Ui, a GameObject with GameStart,
    /// and a main camera with AudioLowPassFilter.
    /// </summary>
    void Start()
    {
        boxCollider = GetComponent<BoxCollider2D>();
        rigidbody2 = GetComponent<Rigidbody2D>();

        //objectを探す
        gauge = GameObject.Find("Image");
        manager = GameObject.Find("GameObject");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void Update()
    {
        //入力
        if (Input.GetKey(KeyCode.A))
        {
            //aキー入力したら左に
            h = -1;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            //dキー入力したら右に
            h = 1;
        }

        //放したら速度０
        else
        {
            h = 0;
        }
        // A is checked first, so holding both keys rotates left.
        v = Input.GetAxis("Vertical");

        //向いた方向に最高速度まで加速
        rigidbody2.AddForce(transform.up * speed * v);

        //回転速度と方向、deの差分から求める
        transform.Rotate(0, 0, h * rotateSp * Time.deltaTime * -1);

        //Deltaにカウントする
        delta += Time.deltaTime;

        //左クリックしたら、ダッシュ,spanは一定の時間毎しか動かないように、ダッシュすると点数減る
        if (Input.GetMouseButtonDown(0) && span <= delta)
        {
            //ダッシュ
            if (0 <= v)
            {
                // The dash follows the sign of thrust input. With no input it goes forward.
                rigidbody2.AddForce(transform.up * dashSp, ForceMode2D.Impulse);
            }
            else if(v < 0)
            {
                rigidbody2.AddForce(transform.up * dashSp * -1, ForceMode2D.Impulse);
            }

            //カウント数を０にして、次の時間から測り始める
            delta = 0;
            // Each dash costs hp. The 0.5 second delta gate limits how often a dash can happen.
            if (a)
            {
                //点数減らす
                gauge.GetComponent<Ui>().DecreaseHp();
            }
        }

        //右クリックしたら、tを毎フレーム増やして、周りを見れなくする、ポジションを下げて
        if (Input.GetMouseButton(1))
        {
            // muffle reaches 1 after half a second of holding, and Lerp clamps there. At 0.25
            // seconds the cutoff is about 11890.
            muffle += Time.deltaTime * 2;

            //ブロックに触れなくする
            boxCollider.enabled = false;

            if (a)
            {
                //周りの音を小さくして近くの音だけ聞こえるようにする。Lerpは値の補間、計算はlow-Lerp(low,high,t)
                mainCamera.GetComponent<AudioLowPassFilter>().cutoffFrequency = Mathf.Lerp(22000, 1780, muffle);
            }
            else if(!a)
            {//aがfalseになったら他の処理が始まらないようにする。
                
            }
        }

        //右クリックを離す
        else if (Input.GetMouseButtonUp(1))
        {
            // Releasing restores collision only while still inside a flore trigger. Otherwise the
            // player stays intangible until flore is entered.
            if (touch)
            {
                //ブロックに触れられるようにする
                boxCollider.enabled = true;

                //戻して戻す
                muffle = 0;

                if (a)
                {
                    mainCamera.GetComponent<AudioLowPassFilter>().cutoffFrequency = 22000;
                }
            }
            //タッチしてなかったり出でなかったらtoudhをtrueにして触れられるようにする
            //それ以外は触れなくする
            else if (!touch)
            {
                // muffle and the audio filter stay as they are until flore is entered.
                boxCollider.enabled = false;
            }
        }

        // Sprite 0 means solid, sprite 1 means mixed state, sprite 2 means intangible and outside
        // flore. The array needs at least 3 entries.
        if (boxCollider.enabled)
        {
            if (touch)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
            }
            else if (!touch)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
            }
        }
        else if (!boxCollider.enabled)
        {
            if (touch)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];

            }
            else if (!touch)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprites[2];
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering flore makes the player solid again even while right click is held. The next
        // Update turns it off again if the button is still down. If it was let go, muffle and
        // the audio filter are put back too.
        if (collision.gameObject.tag == "flore")
        {
            //ブロックに触れられるようにする
            boxCollider.enabled = true;

            //放していたら戻す
            if (!Input.GetMouseButton(1))
            {
                muffle = 0;

                if (a)
                {
                    mainCamera.GetComponent<AudioLowPassFilter>().cutoffFrequency = 22000;
                }
            }
        }

        //ゴールしたら
        if(collision.gameObject.tag == "Finish")
        {
            //シーン管理するオブジェクト呼んで
            manager.GetComponent<GameStart>().Clear();
        }
    }

    //浅いかつ触れてる時にやること
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Stay and Exit keep touch tracking whether the player is inside any flore.
        if (collision.gameObject.tag == "flore")
        {
            touch = true;
        }
    }

    //触れていない時にやること
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "flore")
        {
            touch = false;
        }
    }

    /// <summary>
    /// This fires only while the collider is enabled, so intangibility avoids Respawn walls.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        //壁に当たったらゲームオーバー
        if (collision.gameObject.tag == "Respawn")
        {
            manager.GetComponent<GameStart>().GameOver();
        }
    }
}
