using UnityEngine;

/// <summary>
/// Projectile that moves along its local x at 28 units per second and dies after 3 seconds or on
/// any collision.
/// </summary>
public class tamaMove : MonoBehaviour
{
    //このオブジェクトの存在時間
    float lifeTime;

    //タイマー用変数
    float delta;
    // Start is called before the first frame update
    void Start()
    {
        //存在時間決めて
        lifeTime = 3f;
    }

    // Update is called once per frame
    void Update()
    {
        //存在時間更新
        delta += Time.deltaTime;

        //移動
        transform.Translate(7f * 4 * Time.deltaTime, 0, 0);

        //存在時間経過したら消す
        if(lifeTime <= delta)
        {
            Destroy(gameObject);
        }
    }

    //ぶつかったら消す
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any solid hit removes the projectile, including a hit on the player.
        Destroy(gameObject);
    }
}
