/*
 * Shows and changes the coin total: setGold adds its argument to GameData.gold, where a negative
 * value spends, and saves every stored field at once. Update rewrites the label from GameData.gold
 * each frame. Awake makes the scene object the one Instance returns.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币
/// </summary>
public class Gold : MonoBehaviour
{
    private static Gold _instance;
    public Text goldText;

    public static Gold Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Gold();
            }
            return Gold._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    void Update()
    {//金币数显示
        goldText.text = GameData.gold.ToString();
    }

    /// <summary>
    /// 加减金币并存档，Update显示
    /// </summary>
    public void setGold(int add)
    {
        GameData.gold += add;
        SaveData.save();
    }
}
