using UnityEngine;

/// <summary>
/// Spawner that produces moving boxes, optionally shooting Ballet turrets, every span seconds.
/// </summary>
public class CopyBox : MonoBehaviour
{
    //生成物格納用,弾のスパン
    public GameObject Box;
    public float span;
    //弾かビームか
    public bool balletWhy;
    public float balletSpan = 0.7f;

    //ボックスの動く場合の入れてください
    public float speed;
    public float elseTime;

    //タイマー用変数
    float delta;

    //ゲームオブジェクト格納用変数
    GameObject go;

    // Start is called before the first frame update
    void Start()
    {
        //次のフレームからカウント開始する場合
        delta = span - 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        //生成する感覚
        delta += Time.deltaTime;

        //生成
        if (span <= delta)
        {
            // The prefab must have CopyBoxMove, and Ballet too when balletWhy is set, or the lines
            // below throw.
            go = Instantiate(Box);
            go.transform.position = transform.position;

            //角度設定。子オブジェクトの時は取る
            go.transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles);

            delta = 0;

            //動くボックスのスピードと時間設定
            go.GetComponent<CopyBoxMove>().speed = speed;
            go.GetComponent<CopyBoxMove>().span = elseTime;

            //生成した物をこのボックスの子オブジェクトにする。場所に注意
            go.transform.parent = gameObject.transform;

            //弾だった場合
            if (balletWhy)
            {
                go.GetComponent<Ballet>().span = balletSpan;
            }
        }
    }
}
