/*
 * Drives the in-game HUD as a singleton MonoBehaviour that shows and hides a set of panels from
 * button handlers and from the end of a run, reading and writing shared static state in GameData
 * and SaveData. gameOver decides which panels follow a death, using the death count, the run
 * distance, the SaveData.miao counter and the gold collected this run. Several close handlers then
 * fall back to openShibai and refresh the countdown text. Reward paths share the lingqujinbitexiao
 * coroutine, which flies five coin sprites and credits gold partway through. init, run from Start,
 * must finish before any openWenzi call, because it caches the RectTransforms that wenzixiaoguo
 * animates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// 游戏中界面控制
/// </summary>
public class GameHUDControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance returns whichever GameHUDControl ran Awake most recently.
    /// </summary>
    private static GameHUDControl _instance;
    public Transform parent;
    public System.Random rand;

    /// <summary>
    /// Indexed directly by the id passed to setYindaoTips, so it needs an entry for every
    /// non-negative id the caller uses.
    /// </summary>
    public Sprite[] yindaoTipsSprite;
    public Image yindaoTips;

    public GameObject shibaiPlane;
    public GameObject fuhuoPlane;
    public GameObject pojiluPlane;
    public GameObject zaixianjiangliPlane;
    public GameObject shuangbeijiangliPlane;
    public GameObject heroJiesuoPlane;
    public GameObject mianfeiJiesuoPlane;
    public GameObject levelJiesuoPlane;

    public Text zaixianjiangliTime;

    public Text shoujijinbiText;
    public Text shoujijinbix2Text;


    public Sprite[] jiesuoIconSprite;
    public Sprite[] jiesuoInfoSprite;
    public Image jiesuoIconImage; //头像
    public Image jiesuoInfoImage;

    public GameObject jiesuoGold;
    public GameObject jiesuoRMB;
    public Text jiesuoPrice;

    /// <summary>
    /// lingqujinbitexiao addresses indices 0 to 4 directly, so this array needs at least five
    /// entries.
    /// </summary>
    public Transform[] zaixianjiangliPiaojinbi;

    public Sprite[] levelJiesuoIconSprite;
    public Image levelJiesuoIconImage;

    /// <summary>
    /// Compared with GameData.Instance.shoujijinbi in gameOver, shown and doubled by
    /// openShuangbeijiangli, and reset to 0 once closeShuangbeijiangli pays it out.
    /// </summary>
    public int shoujijinbi;

    public GameObject shangchuanPanel;
    public Text shangcizongchengji;
    public Text shangcipaiming;
    public Text bencizongchengji;

    public GameObject shangchuanHongdian;

    public Sprite[] renwuTypeSprite;
    public Image renwuBg;
    public Text miaoText;
    public Text miText;
    /// <summary>
    /// Holds the first counter of the current task; initRenwu and setMiNum both write it, and its
    /// meaning depends on the task's Renwutype.
    /// </summary>
    public int miaoNum;
    /// <summary>
    /// Second counter, used only for Renwutype 1 and 2; type 0 hides miText instead.
    /// </summary>
    int miNum;
    public int buNum;

    public ParticleSystem chenggongtexiao;

    public GameObject wenziPanel;
    /// <summary>
    /// Indices 0 to 7 are used. init reads five children each from 0, 1, 2, 3, 5 and 6, thirteen
    /// from 4 and seven from 7.
    /// </summary>
    public GameObject[] wenziType;
    /// <summary>
    /// Cached children of wenziType, filled once in init and animated letter by letter in
    /// wenzixiaoguo.
    /// </summary>
    RectTransform[] jixuzhenbang;
    RectTransform[] sudujiakuai;
    RectTransform[] yongwangzhiqian;
    RectTransform[] zaijiezaili;
    RectTransform[] jiesuoxinditu;
    RectTransform[] mianfeipifujiesuo;
    RectTransform[] renwuchenggong;
    RectTransform[] renwushibai;

    public GameObject wenziPanel1;
    public Image[] tishiwenzi;

    /// <summary>
    /// Index of the next coin that closeLingqujinbitexiao hides. It is reset to 0 at the start of
    /// each coin effect and advanced by one per finished tween.
    /// </summary>
    int texiaoID;
    /// <summary>
    /// Captured in openLevelJiesuo, so closeLevelJiesuo loads the level after the one that was
    /// shown, even if GameData.levelID changes in between.
    /// </summary>
    int levelID;
    public int heroID;

    /// <summary>
    /// Set in PointerDown when the tap hits a stage object. PointerUp then clears it and returns
    /// before BBJDown.
    /// </summary>
    bool isTouchShopRole;
    bool isTouchTask;

    /// <summary>
    /// Set by openWenzi and read in the switch at the top of wenzixiaoguo.
    /// </summary>
    int openWenziID;

    /// <summary>
    /// Index into GameData.Instance.renwuObj.dataArray. It is set by openRenwu and read by
    /// initRenwu, setMiNum, openChenggong and the reward step of wenzixiaoguo.
    /// </summary>
    public int renwuID;
    /// <summary>
    /// Returns the instance registered in Awake, so other scripts reach the HUD without a scene
    /// reference.
    /// </summary>
    public static GameHUDControl Instance 
	{
		get
		{
			if (_instance == null) 
			{
                _instance = new GameHUDControl();
			}
			return _instance;
		}
	}

    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// init runs here rather than in Awake, so _instance is already set while init runs.
    /// </summary>
    void Start()
    {
        init();
    }

    void Update()
    {
    }

    private void init()
    {
        rand = new System.Random();
        StartHUDControl.musicOpen = true;
        Music.Instance().playMusic("bg_menu");

        // The task panel stays hidden until openRenwu scales it in.
        closeRenwu();

        // These sizes must match the child counts under wenziType, because Transform.GetChild
        // throws for an index past the last child.
        jixuzhenbang = new RectTransform[5];
        sudujiakuai = new RectTransform[5];
        yongwangzhiqian = new RectTransform[5];
        zaijiezaili = new RectTransform[5];
        renwuchenggong = new RectTransform[5];
        renwushibai = new RectTransform[5];

        jiesuoxinditu = new RectTransform[13];
        mianfeipifujiesuo = new RectTransform[7];

        for (int i = 0; i < jixuzhenbang.Length; i++)
        {
            jixuzhenbang[i] = wenziType[0].transform.GetChild(i).rectTransform();
            sudujiakuai[i] = wenziType[1].transform.GetChild(i).rectTransform();
            yongwangzhiqian[i] = wenziType[2].transform.GetChild(i).rectTransform();
            zaijiezaili[i] = wenziType[3].transform.GetChild(i).rectTransform();
            renwuchenggong[i] = wenziType[5].transform.GetChild(i).rectTransform();
            renwushibai[i] = wenziType[6].transform.GetChild(i).rectTransform();
        }

        // wenziType[4] and wenziType[7] get their own loops because their child counts (13 and 7)
        // differ from the five used above.
        for (int i = 0; i < jiesuoxinditu.Length; i++)
        {
            jiesuoxinditu[i] = wenziType[4].transform.GetChild(i).rectTransform();
        }

        for (int i = 0; i < mianfeipifujiesuo.Length; i++)
        {
            mianfeipifujiesuo[i] = wenziType[7].transform.GetChild(i).rectTransform();
        }

        // Coins stay hidden until lingqujinbitexiao activates them one by one.
        for (int i = 0; i < zaixianjiangliPiaojinbi.Length; i++)
        {
            zaixianjiangliPiaojinbi[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Releases one coin every 0.2 s, each on a 0.5 s OutCirc move to the same target. Coin 0 lands
    /// at 0.5 s, coin 1 at 0.7 s, and so on. Gold is credited only after the third wait, about 0.6
    /// s in, and it is skipped if this component's GameObject is deactivated first.
    /// </summary>
    IEnumerator lingqujinbitexiao(int num)
    {
        texiaoID = 0;
        zaixianjiangliPiaojinbi[0].gameObject.SetActive(true);
        for (int i = 0; i < zaixianjiangliPiaojinbi.Length; i++)
        {
            // All five coins are placed back at the start point, including ones not yet shown, so
            // a coin reused from an earlier effect starts from the same spot.
            zaixianjiangliPiaojinbi[i].localPosition = new Vector2(-17, 69);
        }
        zaixianjiangliPiaojinbi[0].DOLocalMove(new Vector2(78, 396), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        zaixianjiangliPiaojinbi[1].gameObject.SetActive(true);
        zaixianjiangliPiaojinbi[1].DOLocalMove(new Vector2(78, 396), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        zaixianjiangliPiaojinbi[2].gameObject.SetActive(true);
        zaixianjiangliPiaojinbi[2].DOLocalMove(new Vector2(78, 396), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        Gold.Instance.setGold(num);
        zaixianjiangliPiaojinbi[3].gameObject.SetActive(true);
        zaixianjiangliPiaojinbi[3].DOLocalMove(new Vector2(78, 396), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        zaixianjiangliPiaojinbi[4].gameObject.SetActive(true);
        zaixianjiangliPiaojinbi[4].DOLocalMove(new Vector2(78, 396), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        
    }

    /// <summary>
    /// The tweens start 0.2 s apart and all last 0.5 s, so they finish in index order and texiaoID
    /// matches the coin that just landed. The counter stops at 4, so the fifth completion hides
    /// coin 4 and leaves the index in range.
    /// </summary>
    void closeLingqujinbitexiao()
    {
        zaixianjiangliPiaojinbi[texiaoID].gameObject.SetActive(false);
        if (texiaoID < 4)
        {
            texiaoID++;
        }
    }

    public void uiMoveCome(int type)
    {

    }

    public void uiMoveOut(int type)
    {

    }


    #region 引导提示图
    /// <summary>
    /// A negative id hides the hint, and any other id picks its sprite. SetNativeSize resizes the
    /// Image to the sprite's pixel size, since hint sprites can differ in size.
    /// </summary>
    public void setYindaoTips(int id)
    {
        if (id > -1)
        {
            yindaoTips.gameObject.SetActive(true);
            yindaoTips.sprite = yindaoTipsSprite[id];
            yindaoTips.SetNativeSize();
        }
        else
        {
            yindaoTips.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// 返回主界面
    /// </summary>
    /// <param name="id"></param>
    public void backMap(int id)
    {
        // Three outcomes. Button id 0 during level 0 with guideProgress below 4 shows a tip and
        // stays. Level 0 with guideProgress exactly 100 goes to the lobby. Anything else goes to
        // the map. For example, id 1, level 0 and guideProgress 2 fail both tests and load MapHUD.
        if (id == 0 && GameData.levelID == 0 && GameData.guideProgress < 4)
        {
            MyTips.Instance.openTips("正在进行新手引导，无法退出游戏");
        }
        else
        if (GameData.levelID == 0 && GameData.guideProgress == 100)
        {
            LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
        }
        else
        {
            LoadLevel.loadLevel(LoadLevel.SceneName.MapHUD.ToString()); 
        }
    }

    /// <summary>
    /// 返回大厅界面
    /// </summary>
    public void backLobby()
    {
        Music.Instance().playSound("sd_anjian");
        LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
    }
    public void backLobbyUp()
    {
        Music.Instance().playSound("sd_anjian");
        // The static flag is set before the scene load, so its value persists into the next scene.
        LobbyHUDControl.shop = true;
        LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
    }
    #region 复活界面
    /// <summary>
    /// Type 0 pays 150 gold to revive, type 1 requests ad 0, and type 2 revives with no charge.
    /// Only type 0 checks the balance.
    /// </summary>
    public void fuhuo(int type)
    {
        if (type == 0)
        {
            if (GameData.gold >= 150)
            {
                Music.Instance().playSound("sd_anjian");
                // Gold is deducted before SaveData.save so the saved data includes the spent gold
                // along with the revive.
                Gold.Instance.setGold(-150);
                StageManager.Instant.OriginPointInit();
                SaveData.save();
                fuhuoPlane.SetActive(false);
                Music.Instance().playMusic("bg_menu");
                TalkingDataControl.OnEvent(6);
            }
            else
            {
                MyTips.Instance.openTips("金币不足");
                // Invoke looks the method up by its string name, so renaming openGold stops this
                // delayed call.
                Invoke("openGold", 0.5f);
            }

        }
        else if (type == 1)
        {
            Music.Instance().playSound("sd_anjian");
            GameData.Instance.openGuanggao(0);
            TalkingDataControl.OnEvent(7);
        }
        else if (type == 2)
        {
            StageManager.Instant.OriginPointInit();
            fuhuoPlane.SetActive(false);
            Music.Instance().playMusic("bg_menu");
            TalkingDataControl.OnEvent(8);
        }
    }
    /// <summary>
    /// 打开金币商店
    /// </summary>
    void openGold()
    {
        // Routed through openShop, which plays the button sound a second time after the revive
        // attempt.
        openShop(0);
    }
    #endregion

    #region 失败界面
    //重来
    public void chonglai()
    {
        // Resets the stage with FixedPointInit and hides all five result panels, whichever of them
        // happened to be open.
        Music.Instance().playSound("sd_game");
        StageManager.Instant.FixedPointInit();

        shibaiPlane.SetActive(false);
        pojiluPlane.SetActive(false);
        fuhuoPlane.SetActive(false);
        zaixianjiangliPlane.SetActive(false);
        shuangbeijiangliPlane.SetActive(false);
    }

    //死亡后显示其余界面
    public void gameOver()
    {
        // Each death increments siwangcishu. Reaching lianxusiwang deaths, or a realLength of at
        // least 100, resets the count and offers a revive. Otherwise the code tries, in order: the
        // timed reward, a forced ad (both flags 1 and enough ad time), the double reward (enough
        // gold), and finally the failure panel.
        Debug.Log("-----------------进入gameOver");

        TalkingDataControl.OnEvent(4);

        GameData.siwangcishu++;

        // For example, with lianxusiwang 3, the third death in a row opens fuhuoPlane however
        // short the run was.
        if (GameData.siwangcishu >= GameData.Instance.lianxusiwang || StageManager.Instant.realLength >= 100)
        {
            Debug.Log("-----------------进入gameOver  if--1");

            GameData.siwangcishu = 0;
            fuhuoPlane.SetActive(true);
            Music.Instance().playMusic("sd_fh");

            TalkingDataControl.OnEvent(5);

            // With zaixianjiangli[ID] = 5, the threshold is 5 * 60 = 300. In this branch the
            // reward panel opens on top of fuhuoPlane, and closeZaixianjiangli checks
            // fuhuoPlane.activeSelf so it does not also open the failure panel.
            if (SaveData.miao >= (GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60)
            {
                Debug.Log("-----------------进入gameOver  if--2");
                openZaixianjiangli();
            }
        }
        else
        {
            if (SaveData.miao >= (GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60)
            {
                Debug.Log("-----------------进入gameOver  if--3");
                openZaixianjiangli();
            }
            else
            {
                if (GameData.kaiguan_qiangzhiguanggao == 1 && GameData.guanggao == 1)
                {
                    Debug.Log("-----------------进入gameOver  if--4");
                    if (SaveData.kanguanggaoMiao >= GameData.Instance.weikanguanggao * 60)
                    {
                        Debug.Log("-----------------进入gameOver  if--5");
                        // The counter is cleared before the ad opens, so the next forced ad needs
                        // another full weikanguanggao * 60.
                        SaveData.kanguanggaoMiao = 0;

                        TalkingDataControl.OnEvent(13);

                        GameData.Instance.openGuanggao(-1);
                    }
                    else
                    {
                        if (shoujijinbi >= GameData.Instance.shoujijinbi)
                        {
                            Debug.Log("-----------------进入gameOver  if--6");
                            openShuangbeijiangli();
                        }
                        else
                        {
                            Debug.Log("-----------------进入gameOver  if--7");
                            openShibai();
                            // This branch runs only when miao is below the threshold, so the text
                            // is a positive remainder. For example, 300 - 120 shows "180".
                            zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";
                        }
                    }
                }
                else
                {
                    Debug.Log("-----------------进入gameOver  if--8");
                    // Unlike the branch above, the double reward here also requires
                    // GameData.guanggao to equal 1.
                    if (shoujijinbi >= GameData.Instance.shoujijinbi && GameData.guanggao==1)
                    {
                        Debug.Log("-----------------进入gameOver  if--9");
                        openShuangbeijiangli();
                    }
                    else
                    {
                        Debug.Log("-----------------进入gameOver  if--10");
                        openShibai();
                        zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";
                    }
                }
            }
        }
    }

    /// <summary>
    /// The red dot appears only when the current Mi beats GameData.oldScore, the same test
    /// shangchuan uses before it uploads.
    /// </summary>
    void openShibai()
    {
        shibaiPlane.SetActive(true);
        if (StageManager.Instant.Mi > GameData.oldScore)
        {
            shangchuanHongdian.SetActive(true);
        }
        else
        {
            shangchuanHongdian.SetActive(false);
        }
    }

    /// <summary>
    /// Declining the revive leads to the failure panel and its countdown, like the non-revive paths
    /// of gameOver.
    /// </summary>
    public void closeFuhuo()
    {
        Music.Instance().playSound("sd_anjian");
        Music.Instance().playMusic("bg_menu");
        fuhuoPlane.SetActive(false);
        openShibai();
        zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";
    }
    #endregion

    #region 在线奖励界面
    public void openZaixianjiangli()
    {
        TalkingDataControl.OnEvent(14);
        zaixianjiangliPlane.SetActive(true);
    }

    /// <summary>
    /// Type 0 claims 150 gold and type 3 claims 300. Type 1 requests ad 1, and type 2 closes with
    /// no claim. Both claims reset miao to 0 and advance zaixianjiangliID, which stops at the last
    /// index, so the final interval repeats.
    /// </summary>
    public void closeZaixianjiangli(int type)
    {
        if (type == 0)
        {
            Music.Instance().playSound("sd_zaixian");
            TalkingDataControl.OnEvent(15);

            SaveData.miao = 0;
            // For example, with an array length of 3 and an ID of 2, the ID stays 2.
            if (GameData.zaixianjiangliID < GameData.Instance.zaixianjiangli.Length - 1)
            {
                GameData.zaixianjiangliID++;
            }
            MyTips.Instance.openTips("金币+" + 150);

            zaixianjiangliPlane.SetActive(false);
            // While the revive panel is still open, the failure panel is not opened behind it.
            if (!fuhuoPlane.activeSelf)
            {
                openShibai();
            }
            // After the claim miao is 0, so the text shows the full next interval, for example 5 *
            // 60 - 0 = 300.
            zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";

            // The tip shows the amount immediately, but Gold.setGold runs inside the coroutine
            // about 0.6 s later.
            StartCoroutine(lingqujinbitexiao(150));
        }
        else if (type == 1)
        {
            Music.Instance().playSound("sd_anjian");
            TalkingDataControl.OnEvent(16);
            GameData.Instance.openGuanggao(1);
        }
        else if (type == 2)
        {
            Music.Instance().playSound("sd_anjian");
            zaixianjiangliPlane.SetActive(false);

            if (!fuhuoPlane.activeSelf)
            {
                openShibai();
            }
            zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";
        }
        else if (type == 3)
        {
            Music.Instance().playSound("sd_zaixian");
            TalkingDataControl.OnEvent(17);
            SaveData.miao = 0;
            if (GameData.zaixianjiangliID < GameData.Instance.zaixianjiangli.Length - 1)
            {
                GameData.zaixianjiangliID++;
            }
            MyTips.Instance.openTips("金币+" + 300);

            zaixianjiangliPlane.SetActive(false);
            if (!fuhuoPlane.activeSelf)
            {
                openShibai();
            }
            zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";

            StartCoroutine(lingqujinbitexiao(300));
        }
    }
    #endregion

    #region 双倍奖励界面
    /// <summary>
    /// For example, 40 collected shows "40" and "80".
    /// </summary>
    public void openShuangbeijiangli()
    {
        shuangbeijiangliPlane.SetActive(true);
        shoujijinbiText.text = shoujijinbi + "";
        shoujijinbix2Text.text = (shoujijinbi*2) + "";
        TalkingDataControl.OnEvent(9);
    }

    /// <summary>
    /// Type 0 requests ad 2, type 1 pays the collected gold, and type 2 pays double. Both payouts
    /// then fall back to the failure panel.
    /// </summary>
    public void closeShuangbeijiangli(int type)
    {
        if (type == 0)
        {
            Music.Instance().playSound("sd_anjian");
            TalkingDataControl.OnEvent(11);
            GameData.Instance.openGuanggao(2);
        }
        else if (type == 1)
        {
            Music.Instance().playSound("sd_zaixian");
            TalkingDataControl.OnEvent(10);

            MyTips.Instance.openTips("金币+" + shoujijinbi);
            shuangbeijiangliPlane.SetActive(false);
            openShibai();
            zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";

            
            // The amount is passed to the coroutine before the field is cleared on the next line,
            // so the payout is not affected by the reset.
            StartCoroutine(lingqujinbitexiao(shoujijinbi));
            shoujijinbi = 0;
        }
        else if (type == 2)
        {
            Music.Instance().playSound("sd_zaixian");
            TalkingDataControl.OnEvent(12);

            MyTips.Instance.openTips("金币+" + shoujijinbi * 2);

            shuangbeijiangliPlane.SetActive(false);
            openShibai();
            zaixianjiangliTime.text = (((GameData.Instance.zaixianjiangli[GameData.zaixianjiangliID]) * 60) - SaveData.miao) + "";

            
            StartCoroutine(lingqujinbitexiao(shoujijinbi  * 2));
            shoujijinbi = 0;


        }
    }
    #endregion

    #region 解锁英雄
    /// <summary>
    /// Hero 1 always goes to the free unlock panel, and moves step400ShowShopRole from 1 to 2 when
    /// it is 1. Any other id fills the paid panel and records heroID for buyHero.
    /// </summary>
    public void openHeroJiesuo(int id)
    {
        if (id == 1)
        {
            if (GameData.step400ShowShopRole == 1)
            {
                GameData.step400ShowShopRole = 2;
            }
            openMianfeiJiesuo(id);
        }
        else
        {
            heroID = id;
            jiesuoIconImage.sprite = jiesuoIconSprite[id];
            jiesuoInfoImage.sprite = jiesuoInfoSprite[id];
            heroJiesuoPlane.SetActive(true);

            // Pricetype 0 shows the gold badge and a plain number. Any other value shows the RMB
            // badge and the price with a suffix.
            if (GameData.Instance.heroObj.dataArray[id].Pricetype == 0)
            {
                jiesuoGold.SetActive(true);
                jiesuoRMB.SetActive(false);
            }
            else
            {
                jiesuoGold.SetActive(false);
                jiesuoRMB.SetActive(true);
            }

            if (GameData.Instance.heroObj.dataArray[id].Pricetype == 0)
            {
                jiesuoPrice.text = GameData.Instance.heroObj.dataArray[id].Price + "";
            }
            else
            {
                jiesuoPrice.text = GameData.Instance.heroObj.dataArray[id].Price + "元";
            }
        }
    }

    public void closeHeroJiesuo()
    {
        heroJiesuoPlane.SetActive(false);
    }

    /// <summary>
    /// Sets the same heroID and sprites as the paid panel but opens mianfeiJiesuoPlane, which has
    /// no price.
    /// </summary>
    public void openMianfeiJiesuo(int id)
    {
        heroID = id;
        jiesuoIconImage.sprite = jiesuoIconSprite[id];
        jiesuoInfoImage.sprite = jiesuoInfoSprite[id];
        mianfeiJiesuoPlane.SetActive(true);
    }

    /// <summary>
    /// Type 0 declines, and if the player is already dead it continues into gameOver. Type 1 equips
    /// hero 1, removes shop role 1 from the stage and restarts with chonglai if the player is dead.
    /// Every type, including unknown ones, hides the panel.
    /// </summary>
    public void closeMianfeiJiesuo(int type)
    {
        if (type == 0)
        {
            if (MyPlayer.myPlayer.is_death)
            {
                gameOver();
            }
        }
        else if (type == 1)
        {
            GameData.heroID = 1;
            MyPlayer.myPlayer.SetSkin(1);
            StageManager.Instant.RemoveShopRole(1);

            if (MyPlayer.myPlayer.is_death)
            {
                chonglai();
            }
        }
        mianfeiJiesuoPlane.SetActive(false);
    }
    #endregion

    #region 解锁新地图
    /// <summary>
    /// levelID also indexes levelJiesuoIconSprite, so that array needs an entry per level. The save
    /// happens when the panel opens, before the player chooses.
    /// </summary>
    public void openLevelJiesuo()
    {
        levelID = GameData.levelID;
        levelJiesuoIconImage.sprite = levelJiesuoIconSprite[levelID];
        levelJiesuoPlane.SetActive(true);

        SaveData.save();
    }

    /// <summary>
    /// Type 1 loads the next level by name. For example, a captured levelID of 2 sets
    /// GameData.levelID to 3 and loads "Level0_3".
    /// </summary>
    public void closeLevelJiesuo(int type)
    {
        if (type == 0)
        {
            levelJiesuoPlane.SetActive(false);
        }
        else if (type == 1)
        {
            GameData.levelID = levelID + 1;
            LoadLevel.loadNewLevel("Level0_" + GameData.levelID);
        }
        levelJiesuoPlane.SetActive(false);
    }
    #endregion

    #region 购买英雄
    /// <summary>
    /// Buys whichever hero the last openHeroJiesuo or openMianfeiJiesuo call stored in heroID.
    /// </summary>
    public void buyHero()
    {
        Music.Instance().playSound("sd_anjian");
        //解锁
        GameData.Instance.buyHero(heroID);
    }



    /// <summary>
    /// Both stage tests always run. If either reports a hit, the player does not fly, and the flags
    /// make the matching PointerUp return early.
    /// </summary>
    public void PointerDown()
    {
        if (StageManager.Instant.Update_Mouse())
        {
            isTouchShopRole = true;
        }

        if (StageManager.Instant.UpDate_Ray())
        {
            isTouchTask = true;
        }

        if (isTouchShopRole || isTouchTask)
        {
            return;
        }

        MyPlayer.myPlayer.BBJFly();
    }

    public void PointerUp()
    {
        if (isTouchShopRole)
        {
            isTouchShopRole = false;
            return;
        }
        if (isTouchTask)
        {
            isTouchTask = false;
            return;
        }

        MyPlayer.myPlayer.BBJDown();
    }

    /// <summary>
    /// Only ids 0 and 1 open a shop tab. Other ids just play the sound.
    /// </summary>
    public void openShop(int id)
    {
        Music.Instance().playSound("sd_anjian");
        switch (id)
        {
            case 0:
                Shop.Instance.openShop(0);
                break;
            case 1:
                Shop.Instance.openShop(1);
                break;
        }
    }

    /// <summary>
    /// A player x position below 0 blocks the panel with a tip. A negative oldRank shows
    /// placeholder text instead of a number.
    /// </summary>
    public void openShangchuan()
    {
        if (MyPlayer.myPlayer.transform.position.x < 0)
        {
            MyTips.Instance.openTips("进行完新手引导后再上传成绩");
            return;
        }
        else
        {
            shangchuanPanel.SetActive(true);
            shangcizongchengji.text = GameData.oldScore + "";
            if (GameData.oldRank < 0)
            {
                shangcipaiming.text = "无";
            }
            else
            {
                shangcipaiming.text = GameData.oldRank + "";
            }
            bencizongchengji.text = StageManager.Instant.Mi + "";
        }
    }

    public void closeShangchuan()
    {
        shangchuanPanel.SetActive(false);
    }

    /// <summary>
    /// 上传成绩
    /// </summary>
    public void shangchuan()
    {
        // The upload starts only when connected and the current Mi beats oldScore. The red dot is
        // cleared on any connected attempt, even when the score is not higher.
        if (HttpUtility.IsHttpConnection())
        {
            if (StageManager.Instant.Mi > GameData.oldScore)
            {
                StartCoroutine(MyHttp.Instance.GetbbjUploading(StageManager.Instant.Mi, GameData.heroID));
            }
            else
            {
                MyTips.Instance.openTips("当前分数低于排行榜分数");
            }

            if (shangchuanHongdian.gameObject.activeSelf)
            {
                shangchuanHongdian.SetActive(false);
            }
            Debug.Log("上传成绩");
        }
        else
        {
            MyTips.Instance.openTips("联网后可上传成绩");
        }
    }

    /// <summary>
    /// Closes the upload panel and moves to the lobby with the ranking flag set.
    /// </summary>
    public void shangchuanOK()
    {
        MyTips.Instance.openTips("上传成功");
        closeShangchuan();

        MoveToLobbyHud();
    }

    public void MoveToLobbyHud()
    {
        // OpenPaiHang is a static, so the value set here survives the scene change.
        LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
        LobbyHUDControl.OpenPaiHang = true;
    }
    #endregion

    #region 任务文字 挑战
    /// <summary>
    /// The panel starts at scale 0 at (x, y) and grows to full size while sliding to a fixed
    /// anchored position over 0.5 s. The background sprite is chosen by the task's Renwutype.
    /// </summary>
    public void openRenwu(int id, int x, int y)
    {
        renwuID = id;
        renwuBg.gameObject.SetActive(true);
        renwuBg.rectTransform.localScale = Vector2.zero;
        renwuBg.rectTransform.localPosition = new Vector2(x, y);
        renwuBg.rectTransform.DOScale(Vector2.one, 0.5f);
        renwuBg.rectTransform.DOAnchorPos(new Vector2(-81.8f, -98.3f), 0.5f);
        renwuBg.sprite = renwuTypeSprite[GameData.Instance.renwuObj.dataArray[id].Renwutype];
        initRenwu();
    }

    public void initRenwu()
    {

        // Type 0 shows one target from Mi. Types 1 and 2 show a pair from Miao_mi or Tiao_mi. Any
        // other type leaves the texts unchanged.
        switch (GameData.Instance.renwuObj.dataArray[renwuID].Renwutype)
        {
            case 0:
                miaoNum = GameData.Instance.renwuObj.dataArray[renwuID].Mi;
                miaoText.text = miaoNum + "";
                miText.gameObject.SetActive(false);
                break;
            case 1:
                miaoNum = GameData.Instance.renwuObj.dataArray[renwuID].Miao_mi[0];
                miNum = GameData.Instance.renwuObj.dataArray[renwuID].Miao_mi[1];
                miaoText.text = miaoNum + "";
                miText.text = miNum + "";
                miText.gameObject.SetActive(true);
                break;
            case 2:
                miaoNum = GameData.Instance.renwuObj.dataArray[renwuID].Tiao_mi[0];
                miNum = GameData.Instance.renwuObj.dataArray[renwuID].Tiao_mi[1];
                miaoText.text = miaoNum + "";
                miText.text = miNum + "";
                miText.gameObject.SetActive(true);
                break;
        }
    }

    void closeRenwu()
    {
        renwuBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置米数量
    /// </summary>
    /// <param name="mi">米数量</param>
    public void setMiNum(int mi, int miao = 0, int tiao = 0)
    {
        // Which argument lands in which text depends on the task type. For example, with type 2,
        // setMiNum(30, 0, 4) shows "4" in miaoText and "30" in miText.
        switch (GameData.Instance.renwuObj.dataArray[renwuID].Renwutype)
        {
            case 0:
                miaoNum = mi;
                miaoText.text = mi + "";
                miText.gameObject.SetActive(false);
                break;
            case 1:
                miText.gameObject.SetActive(true);
                miaoNum = miao;
                miaoText.text = miao + "";
                miNum = mi;
                miText.text = mi + "";
                break;
            case 2:
                miText.gameObject.SetActive(true);
                miaoNum = tiao;
                miaoText.text = tiao + "";
                miNum = mi;
                miText.text = mi + "";
                break;
        }
    }

    /// <summary>
    /// The gold reward is paid from wenzixiaoguo case 5, not here. This method marks the first
    /// matching slot in each random task list as done, then saves.
    /// </summary>
    public void openChenggong()
    {
        openWenzi(5);

        renwuBg.gameObject.SetActive(false);

        for (int i = 0; i < GameData.randomRenwuID1.Length; i++)
        {
            if (renwuID == GameData.randomRenwuID1[i])
            {
                GameData.randomRenwuID1wancheng[i] = 1;
                break;
            }
        }

        for (int i = 0; i < GameData.randomRenwuID2.Length; i++)
        {
            if (renwuID == GameData.randomRenwuID2[i])
            {
                GameData.randomRenwuID2wancheng[i] = 1;
                break;
            }
        }
        SaveData.save();
    }

    /// <summary>
    /// Plays text effect 6 and hides the task panel, with no reward and no save.
    /// </summary>
    public void openRenwushibai()
    {
        openWenzi(6);

        renwuBg.gameObject.SetActive(false);
    }
    #endregion

    #region 文字动效
    /// <summary>
    /// StartCoroutine runs wenzixiaoguo up to its first yield at once, so openWenziID is read
    /// before any later openWenzi call can change it.
    /// </summary>
    public void openWenzi(int type)
    {
        openWenziID = type;
        wenziPanel.SetActive(true);
        wenziType[type].SetActive(true);
        StartCoroutine(wenzixiaoguo());
    }

    /// <summary>
    /// Hides every text effect at once. It is called by name through Invoke two seconds after the
    /// last letter drops.
    /// </summary>
    public void closeWenzi()
    {
        wenziPanel.SetActive(false);
        for (int i = 0; i < wenziType.Length; i++)
        {
            wenziType[i].SetActive(false);
        }
    }

    /// <summary>
    /// Each case lifts its letters to y 450, then drops them one at a time to 73 with OutBounce,
    /// 0.2 s apart for cases 0 to 3 and 0.1 s apart for cases 4 to 7. For example, case 0 schedules
    /// closeWenzi after 5 * 0.2 = 1 s, so it hides at about 3 s.
    /// </summary>
    IEnumerator wenzixiaoguo()
    {
        switch (openWenziID)
        {
            case 0:
                for (int i = 0; i < jixuzhenbang.Length; i++)
                {
                    jixuzhenbang[i].anchoredPosition = new Vector2(jixuzhenbang[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < jixuzhenbang.Length; i++)
                {
                    jixuzhenbang[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.2f);
                    if (i == jixuzhenbang.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
            case 1:
                for (int i = 0; i < sudujiakuai.Length; i++)
                {
                    sudujiakuai[i].anchoredPosition = new Vector2(sudujiakuai[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < sudujiakuai.Length; i++)
                {
                    sudujiakuai[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.2f);
                    if (i == sudujiakuai.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
            case 2:
                for (int i = 0; i < yongwangzhiqian.Length; i++)
                {
                    yongwangzhiqian[i].anchoredPosition = new Vector2(yongwangzhiqian[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < yongwangzhiqian.Length; i++)
                {
                    yongwangzhiqian[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.2f);
                    if (i == yongwangzhiqian.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
            case 3:
                for (int i = 0; i < zaijiezaili.Length; i++)
                {
                    zaijiezaili[i].anchoredPosition = new Vector2(zaijiezaili[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < zaijiezaili.Length; i++)
                {
                    zaijiezaili[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.2f);
                    if (i == zaijiezaili.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < jiesuoxinditu.Length; i++)
                {
                    jiesuoxinditu[i].anchoredPosition = new Vector2(jiesuoxinditu[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < jiesuoxinditu.Length; i++)
                {
                    jiesuoxinditu[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.1f);
                    if (i == jiesuoxinditu.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
            case 5:
                for (int i = 0; i < renwuchenggong.Length; i++)
                {
                    renwuchenggong[i].anchoredPosition = new Vector2(renwuchenggong[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < renwuchenggong.Length; i++)
                {
                    renwuchenggong[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.1f);
                    if (i == renwuchenggong.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                        // One second after closeWenzi is scheduled, the particle plays and gold is
                        // paid by Nandutype. For example, with Zengjiajinbi 2 and Nandutype 1, the
                        // payout is 50 * 2 = 100 gold.
                        yield return new WaitForSeconds(1);
                        chenggongtexiao.Play();
                        switch (GameData.Instance.renwuObj.dataArray[renwuID].Nandutype)
                        {
                            case 0:
                                StartCoroutine(lingqujinbitexiao(20 * GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi));
                                MyTips.Instance.openTips("金币+" + 20 * GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi);
                                break;
                            case 1:
                                StartCoroutine(lingqujinbitexiao(50 * GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi));
                                MyTips.Instance.openTips("金币+" + 50 * GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi);
                                break;
                            case 2:
                                StartCoroutine(lingqujinbitexiao(100 * GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi));
                                MyTips.Instance.openTips("金币+" + 100* GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi);
                                break;
                        }
                    }
                }
                break;
            case 6:
                for (int i = 0; i < renwushibai.Length; i++)
                {
                    renwushibai[i].anchoredPosition = new Vector2(renwushibai[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < renwushibai.Length; i++)
                {
                    renwushibai[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.1f);
                    if (i == renwushibai.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
            case 7:
                for (int i = 0; i < mianfeipifujiesuo.Length; i++)
                {
                    mianfeipifujiesuo[i].anchoredPosition = new Vector2(mianfeipifujiesuo[i].anchoredPosition.x, 450);
                }
                for (int i = 0; i < mianfeipifujiesuo.Length; i++)
                {
                    mianfeipifujiesuo[i].DOAnchorPosY(73, 0.5f).SetEase(Ease.OutBounce);
                    yield return new WaitForSeconds(0.1f);
                    if (i == mianfeipifujiesuo.Length - 1)
                    {
                        Invoke("closeWenzi", 2);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Pops tishiwenzi[type] from scale 0 to full size over 0.3 s. Each call schedules its own
    /// closeWenzi1 two seconds later, which hides every hint.
    /// </summary>
    public void openWenzi1(int type)
    {
        wenziPanel1.SetActive(true);
        tishiwenzi[type].gameObject.SetActive(true);
        tishiwenzi[type].rectTransform.localScale = new Vector2(0, 0);
        tishiwenzi[type].rectTransform.DOScale(Vector2.one, 0.3f);
        Invoke("closeWenzi1", 2);
    }

    void closeWenzi1()
    {
        wenziPanel1.SetActive(false);
        for (int i = 0; i < tishiwenzi.Length; i++)
        {
            tishiwenzi[i].gameObject.SetActive(false);
        }
    }
    #endregion

}
