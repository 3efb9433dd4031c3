/*
 * Road flag: DisplayData shows mi followed by 米 and stores it for GetDistance; DestroySelf removes
 * the flag's object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 旗子，显示米数
/// </summary>
public class FlagMarkCtro : MonoBehaviour
{
    public Text distanceText;
    private int distance;

    public void DisplayData(int mi)
    {
        distance = mi;
        distanceText.text = mi + "米";
    }

    public int GetDistance()
    {
        return distance;
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
