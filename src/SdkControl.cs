/*
 * Bridges PhoneSdk: onBilling starts a payment, and billingEnd grants the reward on success. Item
 * 3 gives 36000 coins; items 5..9 unlock and select the hero from billingHero, then save. Other
 * ids grant nothing, and a failed payment shows a tip. openGuanggao hands GameData's guanggaoEnd
 * to the ad as its callback.
 */
using PhoneSdk;
using UnityEngine;

/// <summary>
/// 手机SDK：支付、广告、更多游戏
/// </summary>
public class SdkControl : MonoBehaviour
{
    public static SdkControl _Instance;

    //计费点5..9对应的英雄
    private static int[] billingHero = { 3, 4, 5, 7, 8 };

    public void Awake()
    {
        _Instance = this;
    }

    /// <summary>
    /// 支付：3 大奖36000金币，5..9 购买英雄
    /// </summary>
    public static void onBilling(int id)
    {
        Billing.Pay(id, paid => billingEnd(id, paid));
    }

    static void billingEnd(int id, bool paid)
    {
        if (!paid)
        {
            MyTips.Instance.openTips("支付失败");
            return;
        }
        if (id == 3)
        {
            Gold.Instance.setGold(36000);
        }
        else if (id >= 5 && id <= 9)
        {
            // Item 7 maps to billingHero[2], which is hero 5.
            GameData.pifu[billingHero[id - 5]] = 1;
            GameData.heroID = billingHero[id - 5];
            SaveData.save();
        }
    }

    /// <summary>
    /// 播放广告，看完后发奖励
    /// </summary>
    public void openGuanggao()
    {
        Ads.Show(GameData.Instance.guanggaoEnd);
    }

    public void linkMoreGame()
    {
        MoreGames.Open();
    }
}
