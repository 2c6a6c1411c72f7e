using UnityEngine;

/// <summary>
/// Trap trigger that switches on every direct child when the player enters.
/// </summary>
public class Dokkiri : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //触ったら子オブジェクトが動く
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            foreach(Transform child in transform)
            {
                // Only direct children are enabled. Each touch enables them again.
                child.gameObject.SetActive(true);
            }
        }
    }
}
