/*
 * Talks to the leaderboard server at url with plain GET requests. Each public method builds a
 * query from MyData.myUid and player data and returns an enumerator from get, so nothing is sent
 * until it is run, for example by StartCoroutine. On success, its callback parses the reply into
 * GameData, saves and notifies GameHUDControl or LobbyHUDControl. On a WWW error, only a tip is
 * shown and GameData keeps its values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜服务器通讯
/// </summary>
public class MyHttp : MonoBehaviour
{
    private static MyHttp _instance;
    public string url = "http://127.0.0.1:8080/";//排行榜服务器地址

    public static MyHttp Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MyHttp();
            }
            return MyHttp._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 上传成绩
    /// </summary>
    public IEnumerator GetbbjUploading(int score, int heroID)
    {
        // The name is escaped so that spaces or & stay one value. The reply is best score, a tab,
        // and a zero-based rank, so 1500 tab 0 stores oldScore 1500 and oldRank 1.
        return get("upload?uid=" + MyData.myUid + "&name=" + Uri.EscapeDataString(GameData.myName) + "&score=" + score + "&hero=" + heroID, text =>
        {
            string[] strs = text.Split('\t');
            GameData.oldScore = long.Parse(strs[0]);
            GameData.oldRank = int.Parse(strs[1]) + 1;
            GameData.rankOK = 1;
            SaveData.save();
            GameHUDControl.Instance.shangchuanOK();
        });
    }

    /// <summary>
    /// 修改昵称
    /// </summary>
    public IEnumerator GetbbjUpName(string name)
    {
        // myName changes only after the server answers, so a failed request keeps the old name.
        return get("name?uid=" + MyData.myUid + "&name=" + Uri.EscapeDataString(name), text =>
        {
            GameData.myName = name;
            SaveData.save();
            LobbyHUDControl.Instance.setMyNameOK();
        });
    }

    /// <summary>
    /// 世界排行
    /// </summary>
    public IEnumerator GetbbjWroldTop()
    {
        return get("top", text =>
        {
            readRanks(text, GameData.WorldRanks);
            LobbyHUDControl.Instance.setShijiepaihangOK();
        });
    }

    /// <summary>
    /// 我的排行：我前后的玩家
    /// </summary>
    public IEnumerator GetbbjSelfTop()
    {
        return get("self?uid=" + MyData.myUid, text =>
        {
            readRanks(text, GameData.MyRanks);
            LobbyHUDControl.Instance.setWodepaihangOK();
        });
    }

    /// <summary>
    /// 请求服务器，失败提示网络错误
    /// </summary>
    IEnumerator get(string query, Action<string> ok)
    {
        // The request starts here, and the coroutine resumes once it completes.
        WWW www = new WWW(url + query);
        yield return www;
        if (www.error != null)
        {
            MyTips.Instance.openTips("网络错误");
        }
        else
        {
            ok(www.text);
        }
    }

    /// <summary>
    /// 每行：名次 uid 昵称 英雄 米数，用tab分隔
    /// </summary>
    static void readRanks(string text, List<Rank> ranks)
    {
        // The list is cleared first, so a reply with no valid rows leaves it empty. Lines with
        // fewer than five tab fields, such as the empty one after a final newline, are skipped. A
        // non-numeric rank, hero or score throws and leaves the list partly filled.
        ranks.Clear();
        foreach (string line in text.Split('\n'))
        {
            string[] strs = line.Split('\t');
            if (strs.Length < 5)
            {
                continue;
            }
            Rank rank = new Rank();
            rank.rank = int.Parse(strs[0]);
            rank.uid = strs[1];
            rank.name = strs[2];
            rank.id = int.Parse(strs[3]);
            rank.score = int.Parse(strs[4]);
            ranks.Add(rank);
        }
    }
}
