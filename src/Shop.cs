/*
 * Shop panel with pages: openShop activates the panel and only the page whose index equals id,
 * hiding the rest. An id outside the page range leaves every page hidden. closeGuanggao hides the
 * whole panel.
 */
using UnityEngine;

/// <summary>
/// 商店
/// </summary>
public class Shop : MonoBehaviour
{
    private static Shop _instance;
    public GameObject shopPanel;
    public GameObject[] pages;//0金币 1道具

    public static Shop Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Shop();
            }
            return Shop._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    public void openShop(int id)
    {
        shopPanel.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == id);
        }
    }

    /// <summary>
    /// 商店里的广告看完，关闭商店
    /// </summary>
    public void closeGuanggao()
    {
        shopPanel.SetActive(false);
    }
}
