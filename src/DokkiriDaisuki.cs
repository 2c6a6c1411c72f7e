using UnityEngine;

/// <summary>
/// Counterpart to Dokkiri. The player entering disables all direct children.
/// </summary>
public class DokkiriDaisuki : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //触ったら子オブジェクトが消て止まる
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
