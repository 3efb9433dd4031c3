/*
 * Mirrors GameData's player fields, the two second counters and MyData.myUid to PlayerPrefs. One
 * list in all serves both directions, so a field added there is both saved and loaded. read loads
 * the data, then fixes up level one, the daily sign-in and the uid; save writes and flushes. Once
 * Start runs, miao and kanguanggaoMiao rise by one each second.
 */
using System;
using UnityEngine;

/// <summary>
/// 存档：GameData里玩家的数据存进PlayerPrefs；并统计游戏秒数
/// </summary>
public class SaveData : MonoBehaviour
{
    public static int miao;//游戏秒数，在线奖励、抢金币用
    public static int kanguanggaoMiao;//距上次强制广告的秒数

    void Start()
    {
        // The method is called by name, so renaming addMiao without changing this string stops the
        // counting.
        InvokeRepeating("addMiao", 1, 1);
    }

    void addMiao()
    {
        miao++;
        kanguanggaoMiao++;
    }

    /// <summary>
    /// 读档，没有存过的保留GameData的初始值
    /// </summary>
    public static void read()
    {
        // This works because num and str pass the current value as the PlayerPrefs default.
        all(false);
        // Set after loading, so a stored 0 cannot lock the first level.
        GameData.UnLockNewScene[0] = 1;//第一关一开始就开启
        // The local date is compared as text, so any different day, earlier or later, clears
        // today's sign-in.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (GameData.oneTime != today)
        {//新的一天，签到重新开启
            GameData.oneTime = today;
            GameData.jinriqiandao = 0;
        }
        // On first run, a 32-hex-digit id without dashes is made and saved at once, so later reads
        // keep it.
        if (MyData.myUid.Length < 1)
        {
            MyData.myUid = Guid.NewGuid().ToString("N");
            save();
        }
    }

    public static void save()
    {
        // PlayerPrefs.Save writes the values to disk; until then, Set calls may be lost if the app
        // is killed.
        all(true);
        PlayerPrefs.Save();
    }

    static void all(bool saving)
    {
        num("gold", ref GameData.gold, saving);
        nums("pifu", GameData.pifu, saving);
        num("heroID", ref GameData.heroID, saving);
        num("levelID", ref GameData.levelID, saving);
        nums("levelMi", GameData.levelMi, saving);
        num("yinyue", ref GameData.yinyue, saving);
        num("yinxiao", ref GameData.yinxiao, saving);
        str("myName", ref GameData.myName, saving);
        num("isGame", ref GameData.isGame, saving);
        num("isInGame", ref GameData.isInGame, saving);
        num("FirstPlay", ref GameData.FirstPlay, saving);
        num("KaishiGo", ref GameData.KaishiGo, saving);
        num("BestRecord", ref GameData.BestRecord, saving);
        num("jinriqiandao", ref GameData.jinriqiandao, saving);
        str("oneTime", ref GameData.oneTime, saving);
        nums("shoujiNum", GameData.shoujiNum, saving);
        nums("UnLockNewScene", GameData.UnLockNewScene, saving);
        nums("HaveCreatUnlockTips", GameData.HaveCreatUnlockTips, saving);
        nums("HasPopUpNextLevelWindow", GameData.HasPopUpNextLevelWindow, saving);
        num("step400ShowShopRole", ref GameData.step400ShowShopRole, saving);
        num("step400DeadShowShopRoleMenu", ref GameData.step400DeadShowShopRoleMenu, saving);
        num("SeeMianFeiPiFu", ref GameData.SeeMianFeiPiFu, saving);
        nums("randomRenwuID1wancheng", GameData.randomRenwuID1wancheng, saving);
        nums("randomRenwuID2wancheng", GameData.randomRenwuID2wancheng, saving);
        nums("randomRenwuID3wancheng", GameData.randomRenwuID3wancheng, saving);
        num("siwangcishu", ref GameData.siwangcishu, saving);
        num("zaixianjiangliID", ref GameData.zaixianjiangliID, saving);
        num("rankOK", ref GameData.rankOK, saving);
        // PlayerPrefs has no long type, so oldScore goes through a string. On read, a missing key
        // yields the current text, which parses back unchanged.
        string oldScore = GameData.oldScore.ToString();
        str("oldScore", ref oldScore, saving);
        GameData.oldScore = long.Parse(oldScore);
        num("oldRank", ref GameData.oldRank, saving);
        num("guideProgress", ref GameData.guideProgress, saving);
        nums("itemNum", GameData.itemNum, saving);
        num("miao", ref miao, saving);
        num("kanguanggaoMiao", ref kanguanggaoMiao, saving);
        str("myUid", ref MyData.myUid, saving);
    }

    static void num(string key, ref int value, bool saving)
    {
        if (saving) PlayerPrefs.SetInt(key, value);
        else value = PlayerPrefs.GetInt(key, value);
    }

    static void str(string key, ref string value, bool saving)
    {
        if (saving) PlayerPrefs.SetString(key, value);
        else value = PlayerPrefs.GetString(key, value);
    }

    /// <summary>
    /// 数组存成逗号分隔的字符串
    /// </summary>
    static void nums(string key, int[] values, bool saving)
    {
        // For {1,0,2}, the text is "1,0,2". On read, the stored text is parsed up to the shorter
        // length, so a shorter stored list leaves the array's tail unchanged and extra stored
        // items are ignored. On save, the same values parse back.
        string text = string.Join(",", values);
        str(key, ref text, saving);
        string[] parts = text.Split(',');
        for (int i = 0; i < values.Length && i < parts.Length; i++)
        {
            values[i] = int.Parse(parts[i]);
        }
    }
}
