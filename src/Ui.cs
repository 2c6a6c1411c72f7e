using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Nitro gauge. fillScore is what is left, full at the start; each dash takes one step off and
/// shows it on the Image. Last shows the gauge.
/// </summary>
public class Ui : MonoBehaviour
{
    //残りのニトロ
    public float fillScore = 1f;

    //一回のダッシュで減る量、8回で0になる
    float step = 0.125f;

    //ダッシュしたら減らして表示する
    public void DecreaseHp()
    {
        fillScore -= step;
        GetComponent<Image>().fillAmount = fillScore;
    }

    //ニトロのゲージを表示する
    public void Last()
    {
        GetComponent<Image>().enabled = true;
    }
}
