using UnityEngine;

/// <summary>
/// Trigger zone that starts the ending zoom-out on the main camera.
/// </summary>
public class Bugttenandearuno : MonoBehaviour
{
    //カメラ
    GameObject mainCamera;
    // Start is called before the first frame update
    void Start()
    {
        //カメラ入れる
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    //プレイヤーが当たったら動かす
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // This needs a Clear_camera on the object tagged MainCamera, or it throws.
            mainCamera.GetComponent<Clear_camera>().DE();
        }
    }
}
