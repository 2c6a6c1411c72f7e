/*
 * Handles moving between scenes. The static scene_nm and clear outlive scene loads, so each new
 * scene reads them again. Start finds the gauge and camera. It turns on the star-rain particle
 * only in scene 0 after a clear, and it starts the Ui display in Myway05. Once a is false, Update
 * loads GameOverScene as soon as the gauge's fillScore is zero or less. The other public methods
 * each load one scene, and some of them first reset scene_nm to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    //シーン数、クリアしたかどうか
    public static int scene_nm;
    /// <summary>
    /// These are static, so they keep their values across the LoadScene calls below. Only
    /// ReStartPlus and Return set clear.
    /// </summary>
    public static bool clear;

    //プレイヤーのhpの管理するオブジェクト、カメラ、パーティクルのオブジェクト格納用変数
    GameObject gauge;
    GameObject mainCamera;
    GameObject particle;
    GameObject particleParent;

    public bool a = true;
    float span = 0.2f;
    float delta = 0;

    // Start is called before the first frame update
    void Start()
    {
        //ゲームオブジェクト探速
        gauge = GameObject.Find("Image");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        //もう一回始めた時だけスターレインする
        //シーン数とクリアできているか
        if(scene_nm == 0 && clear)
        {
            particleParent = GameObject.Find("ar");
            particle = particleParent.transform.Find("Particle System").gameObject;
            particle.SetActive(true);
        }

        //Myway05だけニトロ有り
        if(SceneManager.GetActiveScene().name == "Myway05")
        {
            //ニトロ用の表示する物
            gauge.GetComponent<Ui>().Last();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //aがFlaseになったら消せる
        delta += Time.deltaTime;

        //hpが0になったら
        if (!a)
        {
            if (gauge.GetComponent<Ui>().fillScore <= 0)
            {
                SceneManager.LoadScene("GameOverScene");
            }
        }
    }

    ///////////////////////////////////////////////////////////

    //次のシーンへ
    public void ScenePlus()
    {
        // delta counts up from this object's Start, so ScenePlus does nothing during a scene's
        // first 0.2 seconds. scene_nm is used as a build index: a value of 2 becomes 3 and loads
        // build index 3.
        if(delta >= span)
        {
            scene_nm += 1;
            SceneManager.LoadScene(scene_nm);
        }
    }

    //ゲームオーバー
    public void GameOver()
    {
        SceneManager.LoadScene("GameOverScene");
    }

    ///////////////////////////////////////////////////////

    //最後のシーンの場合は次のステージ選択シーンに
    public void Clear()
    {
        if(scene_nm == 9)
        {
            SceneManager.LoadScene("Myway Clear");
        }
        else
        {
            SceneManager.LoadScene("ClearScene");
        }
    }

    //もう一回挑戦する
    public void ReStart()
    {
        SceneManager.LoadScene(scene_nm);
    }

    //回数を0にしてシーン数数を0にする
    public void Quit()
    {
        scene_nm = 0;
        SceneManager.LoadScene(0);
    }

    //回数を0にしてシーン数数を0にする、クリア確認にする
    public void ReStartPlus()
    {
        clear = true;
        scene_nm = 0;
        SceneManager.LoadScene(0);
    }

    //回数を0にしてシーン数数を0にする、クリア確認にする
    public void Return()
    {
        clear = true;
        scene_nm = 0;
        SceneManager.LoadScene(0);
    }
}
