/*
 * Holds most game state in static fields that SaveData reads and writes, plus per-instance data
 * tables such as heroObj on the scene object. Awake keeps the first instance, destroys later
 * copies and loads the word list used by isMinGan. The class also runs shared actions: music and
 * sound toggles that save at once, and ad callbacks, where openGuanggao records a type that
 * guanggaoEnd later dispatches on. It also handles hero purchases paid with gold or passed to
 * SdkControl billing, and the comma-separated record of read mail IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour
{
    public static int netWorkState=0;
    //是否连接网络 0未连接 1已连接
    public static long ram = 0; 

    public static string oldVer = "0.00.001";//个人游戏的当前版本
    public static string myName = string.Empty;//玩家昵称

    public static int guideProgress = 0;//新手引导进度;//开启游戏引导
    //声音相关
    public static int yinyue = 0;
    public static int yinxiao = 0;
    //用于引导的
    public static int[] levelMi = new int[3];//每关教学引导0没有，1有
    public static int[] UnLockNewScene = new int[3];


    //主角编号对应类型:
    //0:猪猪侠,1:菲菲,2:呆呆,3:玉玉,4:魔法强,5:红灼,6:波比,7: 刺,8:钢牙,9:炎,10:虎威,11:冰刃,12:砾
    public static int[] pifu = new int[]{1, 0, 0, 0, 0, 0, 0, 0, 0};//皮肤解锁
    public static int fen = 5;//游戏币

    //任务相关
    public static int[] shoujiNum = new int[3];//对应收集进度的字段
    public static int[] shoujiNumMax = new int[] { 10, 10, 10 };//对应收集数
    public static int[] shoujiJiangli = new int[] { 100, 100, 100 };//对应收集奖励
    public static float[] sudu = new float[] { 6, 6, 6 };//对应系统速度
    public static int[] nandu = new int[3];//对应关卡完成难度
    public static int BestRecord = 0;
    public static int FirstPlay = 0;
    public static int KaishiGo = 0;
    //普通的解锁任务判定参数
    public static int[] UnLockLimits = new int[] {1500, 5500};

    //2层解锁的任务
    //玩普通解锁的任务后的判定解锁类型
    public static int[] HaveCreatUnlockTips = new int[3];
    public static int[] HasPopUpNextLevelWindow = new int[3];
    //400皮肤显示判定参数
    public static int Display400Role = 0;

    //随机任务
    public static int[] randomRenwuID1 = new int[] { 5, 8, 0, 9, 1, 10 };
    public static int[] randomRenwuID1wancheng = new int[6];//随机任务1的完成情况

    public static int[] randomRenwuID2 = new int[] { 2, 6, 3, 11 };
    public static int[] randomRenwuID2wancheng = new int[4];//随机任务2的完成情况

    public static int[] randomRenwuID3 = new int[] { 7, 4, 12 };
    public static int[] randomRenwuID3wancheng = new int[3];//随机任务3的完成情况

    public static int fuhuoPrice = 200;

    //道具相关
    public static int[] itemNum = new int[2];//对应道具个数
    public static int[] itemPrice = new int[2] { 100, 100 };//对应道具价格

    //主角速度
    public static float bgSpeed = 3;
    //服务器当前时间
    public static string severTime = "01/01/2016";
    //今天是否是新的一天
    public static bool isNewDay = false;

    public static bool isteaching = false;
    public static int step400ShowShopRole = 0;
    public static int step400DeadShowShopRoleMenu = 0;

    #region 每日签到引导

    /// <summary>
    /// Launch counter read by FrameworkInit.next. A value of 0 takes the startScene path, and that
    /// first run raises it to 1 and saves it.
    /// </summary>
    public static int isGame;
   
    public static int isInGame;
    public static int rankOK;
    public static int navigation;
    public static int xinshoulibao;
    public static int levelType;
    public static int gold;
    public static int diamond;
    public static int levelID;
    public static int heroID;
    
    public static int siwangcishu;
    public static int jinriqiandao;
    public static int qiandaoNum;
    public static string qiandaoTime;
    public static string oneTime;


    public static int zaixianjiangliID;

    /// <summary>
    /// Indexed by zaixianjiangliID. guanggaoEnd multiplies the entry by 60 and subtracts
    /// SaveData.miao to get the countdown text.
    /// </summary>
    public int[] zaixianjiangli;


    #endregion


    #region 数据


    public static List<MailData> mails = new List<MailData>();
    public static List<string> noitce = new List<string>();
    public static List<Rank> WorldRanks = new List<Rank>();
    public static List<Rank> MyRanks = new List<Rank>();
    public heroData heroObj;
    public goldData goldObj;
    public levelData levelObj;
    public xingData xingObj;
    public mingData mingObj;
    public renwuData renwuObj;
    public int shoujijinbi;
    public int lianxusiwang;

    public int weikanguanggao;
    public static long oldScore = 0;
    public static int oldRank = -1;
    private static GameData _instance;

    //已读取的邮件id；
    public static int SeeMianFeiPiFu = 0;


    /// <summary>
    /// Comma-separated IDs such as "3,5", kept free of duplicates by addOldMailID.
    /// </summary>
    public static string oldMailIDs = string.Empty;


    #endregion


    #region 屏蔽词
    public static List<string> dataMinGanCi = new List<string>();
    #endregion


    public static GameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
            }
            return GameData._instance;
        }
    }
    /// <summary>
    /// The first GameData to wake becomes _instance. Any later one destroys its own GameObject at
    /// once and returns before initData, so only the surviving instance loads the word list.
    /// </summary>
    public void Awake()
    {
        if (_instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        _instance = this;
        initData();
      

        Debug.Log("GameData-->Start");
    }
    

    void initData()
    {
        //加载屏蔽词
        loadDataMinGanCi(MyTools.loadTxt1("min"));
    }
    
    public static int tryOnMapID = 0;

    /// <summary>
    /// Only the first line of datas is used. It is split on single spaces and the empty pieces left
    /// by repeated spaces are dropped, so "ab  cd" yields ab and cd. The list is cleared first, so
    /// a second call replaces the entries instead of appending to them.
    /// </summary>
    private void loadDataMinGanCi(string[] datas)
    {
        dataMinGanCi.Clear();
        string[] strs = datas[0].Split(' ');
        for (int i = 0; i < strs.Length; i++)
        { 
            if (!string.IsNullOrEmpty(strs[i]))
            {
                dataMinGanCi.Add(strs[i].Trim());
            }
        }
    }
    /// <summary>
    /// 检测屏蔽词
    /// </summary>
    /// <returns></returns>
    public static bool isMinGan(string txt)
    {
        bool isMin = false;
        // Checks each entry as a substring of txt and stops at the first match. With an empty list
        // the result is false.
        for (int i = 0; i < dataMinGanCi.Count; i++)
        {
            if (txt.IndexOf(dataMinGanCi[i]) > -1)
            {
                isMin = true;
                break;
            }
        }
        return isMin;
    }

    public void openGold()
    {
        // Called through Invoke from buyHero, half a second after the not-enough-gold tip.
        Shop.Instance.openShop(0);
    }


    #region 声音相关,和游戏版本没有关系

    /// <summary>
    /// Flips yinyue between 0 and 1. Going to 1 starts Music.musicID and going to 0 pauses the
    /// music. The click sound plays first in both cases, and the new value is saved straight away.
    /// </summary>
    public static void setYinyue()
    {
        Music.Instance().playSound("sd_anjian");
        if (yinyue == 0)
        {
            yinyue = 1;
            GameData.yinyue = 1;
            Music.Instance().playMusic(Music.musicID);
        }
        else
        {
            Music.Instance().PauseMusic();
            yinyue = 0;
            GameData.yinyue = 0;
        }
        Debug.Log("ssssssssssssssssssssssssssssssssssssssssssssssss");
        //记录一下
        SaveData.save();
    }
    public static void setYinxiao()
    {
        Music.Instance().playSound("sd_anjian");
        if (yinxiao == 0)
        {
            yinxiao = 1;
            GameData.yinxiao = 1;
        }
        else
        {
            yinxiao = 0;
            GameData.yinxiao = 0;
        }
        
        //记录一下
        SaveData.save();
    }


    public AudioClip sd_qiehuan;
    public AudioClip sd_anjian;
    public AudioClip sd_shouji;
    public AudioClip sd_game;
    public AudioClip sd_zaixian;
    public AudioClip sd_fh;

    #endregion

    private int guanggaoType;
    public void openGuanggao(int type)
    {
        // The type is kept in a field because the ad result arrives later through guanggaoEnd,
        // which acts on the last type opened. A second openGuanggao before the ad ends overwrites
        // it.
        guanggaoType = type;
        switch(type)
        {
            case -1://广告类型关掉
            break;
                case 0://强制复活
                break;
            case 1://在线奖励领取
                break;
                case 2://结束时双倍获得
                break;
            case 3://观看购买
                break;
            case 4: //第二关后弹窗
                
                
                break;
        }
        SdkControl._Instance.openGuanggao();
    }
    public void guanggaoEnd()
    {
        // Type -1 reopens the failure panel and its countdown. Types 0, 1 and 2 pass fixed
        // arguments to GameHUDControl's fuhuo, closeZaixianjiangli and closeShuangbeijiangli, and
        // type 3 returns to the shop. Type 4 or any other value does nothing.
        if (guanggaoType == -1)//关掉广告
        {
            GameHUDControl.Instance.shibaiPlane.SetActive(true);
            GameHUDControl.Instance.zaixianjiangliTime.text = (Instance.zaixianjiangli[zaixianjiangliID] * 60
                - SaveData.miao).ToString();
        }
        else if (guanggaoType == 0)//强制复活
        {
            GameHUDControl.Instance.fuhuo(2);
        }
        else if (guanggaoType == 1)//在线奖励领取
        {
            GameHUDControl.Instance.closeZaixianjiangli(3);
        }
        else if (guanggaoType == 2)//结束时双倍获得
        {
            GameHUDControl.Instance.closeShuangbeijiangli(2);
        }
        else if (guanggaoType == 3)
        {
            Shop.Instance.closeGuanggao();
        }
    }

  /// <summary>
  /// Pricetype 0 is a gold purchase checked against GameData.gold. Any other price type goes to
  /// SdkControl.onBilling with a code mapped from the hero id: 3 to 5, 4 to 6, 5 to 7, 7 to 8 and 8
  /// to 9. Other ids start no billing. If_PiID_Is_MianFei runs at the end whichever branch was
  /// taken.
  /// </summary>
  public void buyHero(int id)
    { 
        if (Instance.heroObj.dataArray[id].Pricetype == 0)
        {//0游戏币 1元 2优惠券
            if (GameData.gold >= Instance.heroObj.dataArray[id].Price)
            {//免费或 足够金币买
                // The price is passed negated so that setGold takes it off the balance, and the
                // skin is then marked as owned in pifu.
                Gold.Instance.setGold(-Instance.heroObj.dataArray[id].Price);
                
                GameData.pifu[id] = 1; 
                // The purchase can happen in the lobby or during a level, so both HUD checks run
                // and whichever HUD exists is refreshed.
                if (LobbyHUDControl.Instance != null)
                {
                    LobbyHUDControl.Instance.heroJiesuo.Play(); 
                    HeroScript.Instance.showUpDataHero(id);
				}
                if( GameHUDControl.Instance !=null)
                {
                    GameHUDControl.Instance.closeHeroJiesuo();
                    MyPlayer.myPlayer.SetSkin(id);
                    StageManager.Instant.RemoveShopRole(id);
                }
                
               GameData.heroID = id;
               SaveData.save();
                if (LobbyHUDControl.Instance != null)
                {
                    LobbyHUDControl.Instance.setHongdian(1, true);
                }
            }
            else//买不起
            {
                MyTips.Instance.openTips("金币不足");
                Invoke("openGold", 0.5f);
            }
        }
        else
        {
            switch (id)
            {
                case 3:
                    SdkControl.onBilling(5);
                    break;
                case 4:
                    SdkControl.onBilling(6);
                    break;
                case 5:
                    SdkControl.onBilling(7);
                    break;
                case 7:
                    SdkControl.onBilling(8);
                    break;
                case 8:
                    SdkControl.onBilling(9);
                    break;
            }
        }

        If_PiID_Is_MianFei(id);
    }

    /// <summary>
    /// 已读邮件1姐ID
    /// </summary>
    public void addOldMailID(int id)
    {
        // The first ID is stored without a comma. Each later ID is compared with every stored
        // entry and skipped if it is already there. For example, "" plus 3 gives "3", adding 5
        // gives "3,5", and adding 3 again leaves "3,5".
        if (oldMailIDs.Equals(string.Empty))
        {
            oldMailIDs += string.Empty + id;
        }
        else
        {
            string[] strs = oldMailIDs.Split(',');
               for(int i=0;i<strs.Length;i++)
            {
                if (id == int.Parse(strs[i]))
                {
                    return;
                }
            }
            oldMailIDs += "," + id;
        }
    }
    public static Color getColor()
    {
        return new Color(1, 1, 1, 1);
    }

    private void If_PiID_Is_MianFei(int id)
    {
        // Shows the locked tip for hero 1 while SeeMianFeiPiFu is 0, even right after a successful
        // gold purchase of that hero.
        if (id == 1&&SeeMianFeiPiFu==0)
        {
            MyTips.Instance.openTips("该角色未解锁");
        }
    }

    /// <summary>
    /// 全国广告开关
    /// </summary>
    public static int kaiguan_qiangzhiguanggao = 0;




    /// <summary>
    /// Read in guanggaoScript.Start, where a value of 0 hides the video-ad buttons.
    /// </summary>
    public static int guanggao = 0;
}
