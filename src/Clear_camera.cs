/*
 * Makes the camera follow the player until DE is called. After that it pans from the player toward
 * end, widens the view and then shows the Canvas child Button.
 */
using UnityEngine;

public class Clear_camera : MonoBehaviour
{
    //どこに向かうか
    public Vector3 end;
    //動くかどうか
    public bool a = true;
    //初期カメラ位置
    float cameraOut = 15f;
    //タイマー用変数
    float delta = 0;
    //ゲームオブジェクト格納用変数
    GameObject player;
    GameObject canvas;
    GameObject button;

    //開始
    void Start()
    {
        //プレイヤー探す
        player = GameObject.FindGameObjectWithTag("Player");
        canvas = GameObject.Find("Canvas");
        button = canvas.transform.Find("Button").gameObject;
    }

    //常時
    void Update()
    {
        //aがFalseの時
        if (!a)
        {
            //カメラをずらす
            delta += Time.deltaTime / 8;
            
            //発見されるまでずっとプレイヤーを追従
            transform.position = Vector3.Lerp(player.transform.position, end, delta);

            //カメラサイズもでかくする
            cameraOut = Mathf.Lerp(15, 100, delta);
            // delta grows by an eighth of frame time. After 4 seconds delta is 0.5 and the size is
            // 57.5. Mathf.Lerp clamps t, so from 8 seconds on the size stays at exactly 100, which
            // is what the equality check below needs.
            gameObject.GetComponent<Camera>().orthographicSize = cameraOut;
        }

        //aがTrueの時
        else if(a)
        {//プレイヤーを追う
            transform.position =  new Vector3(player.transform.position.x, player.transform.position.y, -10);
        }

        //ズームアウトしたらボタン出す
        if (cameraOut == 100)
        {
            button.SetActive(true);
        }
        
        
    }

    //aをfalseにする
    public void DE()
    {
        a = false;
        gameObject.GetComponent<AudioLowPassFilter>().cutoffFrequency = 22000;
    }
}
