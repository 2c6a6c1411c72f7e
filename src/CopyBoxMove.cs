using UnityEngine;

public class CopyBoxMove : MonoBehaviour
{
    //動くオブジェクトの速度と動く時間
    public float speed;
    public float span;

    //タイマー用変数
    float delta = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //Deltaの更新
        delta += Time.deltaTime;
        //動く
        transform.Translate(speed * Time.deltaTime, 0, 0);
        //上で設定した秒数立ったら、このオブジェクト消す
        if (span <= delta)
        {
            // elseTime from CopyBox becomes this lifetime. A value of zero or less destroys it on
            // the first frame.
            Destroy(gameObject);
        }
    }
}
