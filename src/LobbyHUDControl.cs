/*
 * Drives a lobby screen in Unity that handles level selection, a second carousel indexed by
 * pifuID, settings toggles, a daily gold claim, a ranking list and the agreement gate before a
 * game starts. Start calls init, which reads saved values from GameData, sets the indicator dots,
 * snaps the level row into place and opens any panel another scene asked for through the static
 * flags. Whether level is active decides what the left and right buttons move: the levelObj row
 * with its camera colour, or the pifuID selection. Ranking rows are built from GameData.WorldRanks
 * or GameData.MyRanks into shijieList or wodeList, and startGame checks its gates before loading a
 * level scene.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class LobbyHUDControl : MonoBehaviour
{

    /// <summary>
    /// Awake stores the scene's component in _instance, so this returns that component once Awake
    /// has run.
    /// </summary>
    public static LobbyHUDControl Instance
    {
        get
        {
            if (_instance == null) { _instance = new LobbyHUDControl(); }
            return LobbyHUDControl._instance;
        }

    }
    public void Awake()
    {
        _instance = this;
    }
    private static LobbyHUDControl _instance;

    #region//基础—––––––––––––––––––––––––––––––––––––––––––––––
    public Transform parent;
    #endregion
    /// <summary>
    /// Created in init, so suijiName depends on Start having run first.
    /// </summary>
    public System.Random rand;
    /// <summary>
    /// Static, so another scene can set it before this scene loads; init clears it and opens the
    /// pifu panel.
    /// </summary>
    public static bool shop = false;
    public Sprite[] mapNameSprite;
    public Sprite[] shoujiSprite;
    public Sprite[] jiesuoMapSprite;
    public Camera camera3d;
    public GameObject level;
    public GameObject bottomPanel;
    public GameObject shezhiPanel;
    public GameObject pifuPanel;
    public GameObject kaishi;
    public GameObject jiesuo;
    public GameObject jiesuohaixu;
    public GameObject[] levelObj;
    /// <summary>
    /// Resting x position of the selected levelObj entry, indexed by levelID.
    /// </summary>
    float[] mapX = { 0, 1.92f, 7.25f };
    /// <summary>
    /// Spacing of the levelObj entries, indexed like levelObj; an entry's target x is its own value
    /// here, shifted so that the selected entry lands on its mapX value.
    /// </summary>
    float[] mapX1 = { 0, 58.9f, 115.1f };
    public Image mapName;
    public Text mapJiesuoNum;
    public Image mapJiesuoImage;
    public Image shoujiImage;
    public Text shoujiText;
    public GameObject[] pifuObj;//皮肤
    /// <summary>
    /// Selected level index, copied from GameData.levelID in init and written back in startGame;
    /// the switch blocks and the three-entry mapX arrays handle only 0 to 2.
    /// </summary>
    public int levelID = 0;
    /// <summary>
    /// Selected index into pifuObj, GameData.pifu and the HeroScript and RoleSkinCtro calls; copied
    /// from GameData.heroID and written back in startGame.
    /// </summary>
    private int pifuID = 0;
    public GameObject[] levelJiantou;
    public GameObject[] heroJiantou;
    public ParticleSystem dianjitexiao;
    public GameObject dianjipiaojinbi;
    public ParticleSystem heroJiesuo;
    public GameObject yinyueOn;
    public GameObject yinyueOff;
    public GameObject yinxiaoOn;
    public GameObject yinxiaoOff;

    /// <summary>
    /// Camera background colours on a 0 to 255 scale, divided by 255 when applied because Color
    /// takes components from 0 to 1.
    /// </summary>
    float[] rgb1 = { 169, 241, 255 };
    float[] rgb2 = { 128, 197, 255 };
    float[] rgb3 = { 133, 255, 235 };


    public Sprite[] jiIcon;
    public Sprite[] paihangBg;
    public Sprite[] paihangNum;
    public GameObject paihangPanel;
    public GameObject[] shijie;
    public GameObject[] wode;
    public Text nameTextBg;
    public Text nameText;
    public Transform paihangPrefabsParent;
    public GameObject paihangPrefabs;
    public Scrollbar paihangScrollbar;
    /// <summary>
    /// Static request to open the ranking on entering the lobby; unlike shop, only closePaihang
    /// resets it.
    /// </summary>
    public static bool OpenPaiHang = false;
    private List<GameObject> shijieList = new List<GameObject>();
    private List<GameObject> wodeList = new List<GameObject>();
    public GameObject paihangHongdian;
    /// <summary>
    /// Static, so it lasts for the whole process: once openPaihang sets it, every setHongdian call
    /// keeps paihangHongdian hidden.
    /// </summary>
    private static bool hongdian_paihangbang = false;

    public GameObject kelingqu;
    public GameObject mingrilingqu;
    public GameObject lingqutexiao;
    public Transform[] lingqutexiao1;

    public GameObject levelHongdian;
    public GameObject pifuHongdian;
    /// <summary>
    /// Index of the next claim icon to hide; it advances as each icon's tween completes.
    /// </summary>
    private int texiaoID = 0;//记录打开的

    /// <summary>
    /// Set true by the down handlers and reset to false by every up and stop handler.
    /// </summary>
    public bool buttonMove = false;
    // Use this for initialization
    void Start()
    {
        init();
    }
    // Update is called once per frame
    void Update()
    {
        // On Android the Escape key code carries the system back button, which leaves the lobby
        // the same way back does.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                back();
            }
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void init()
    {
        // The static flag makes the menu music start only once per process, however often the
        // lobby is re-entered.
        if (!StartHUDControl.musicOpen)
        {
            StartHUDControl.musicOpen = true;
            Music.Instance().playMusic("bg_menu");
        }

        //签到
        if (GameData.jinriqiandao < 1)
        {
            kelingqu.SetActive(true);
            lingqutexiao.SetActive(true);
            mingrilingqu.SetActive(false);
        }
        else
        {
            kelingqu.SetActive(false);
            lingqutexiao.SetActive(false);
            mingrilingqu.SetActive(true);
        }
        // The flying icons stay hidden until lingqujinbitexiao shows them one at a time.
        for (int i = 0; i < lingqutexiao1.Length; i++)
        {
            lingqutexiao1[i].gameObject.SetActive(false);
        }
        // Type 1 recomputes pifuHongdian from gold and prices; the next call clears levelHongdian
        // before the loop decides whether to show it again.
        setHongdian(1);
        setHongdian(0, false);
        // The level dot shows if any unlocked scene from index 1 up has a levelMi value below 1;
        // index 0 is never checked.
        for (int i = 1; i < GameData.levelMi.Length; i++)
        {
            if (GameData.UnLockNewScene[i] > 0)
            {
                if (GameData.levelMi[i] < 1)
                {
                    setHongdian(0);
                }
            }
        }


        pifuID = GameData.heroID;
        levelID = GameData.levelID;
        level.SetActive(true);
        // All four sound objects are hidden first, so exactly one of each on/off pair is shown
        // afterwards.
        yinyueOn.SetActive(false);
        yinyueOff.SetActive(false);
        yinxiaoOn.SetActive(false);
        yinxiaoOff.SetActive(false);
        if (GameData.yinyue > 0)
        {
            yinyueOn.SetActive(true);
        }
        else
        {
            yinyueOff.SetActive(true);
        }
        if (GameData.yinxiao > 0)
        {
            yinxiaoOn.SetActive(true);
        }
        else
        {
            yinxiaoOff.SetActive(true);
        }
        // The arrow pointing past either end of the level range is hidden: index 0 when levelID is
        // 0, index 1 when it is 2.
        if (levelID == 0)
        {
            levelJiantou[0].SetActive(false);
        }
        else if (levelID == 2)
        {
            levelJiantou[1].SetActive(false);
        }
        rand = new System.Random();
        // Places the row on the saved level with a 0.01 s tween, which acts as an immediate snap
        // instead of a visible slide.
        moveStop1();
        if (pifuID == 0)
        {
            RoleSkinCtro.Instance.ChangeRoleSkin(0);
        }
        else
        {
            RoleSkinCtro.Instance.ChangeRoleSkin(pifuID);
        }
        uiCome();
        setShoujiNum();

        // Runs after setShoujiNum, so the level labels are already set behind the pifu panel.
        if (shop)
        {
            shop = false;
            openPifu();
        }
        if (OpenPaiHang)
        {
            openPaihang();
        }

        // Runs last, so the agreement overlay is reset after any panel opened above.
        banhaoInit();
    }

    /// <summary>
    /// 界面进入
    /// </summary>
    void uiCome()
    {
        LoadObj.Instance.load();
    }
    /// <summary>
    /// 界面退出
    /// </summary>
    void uiOut()
    {
    }

    /// <summary>
    /// 设置面板
    /// </summary>
    public void openShezhi()
    {
        Music.Instance().playSound("sd_anjian");
        shezhiPanel.SetActive(true);

    }
    public void closeShezhi()
    {
        Music.Instance().playSound("sd_anjian");
        shezhiPanel.SetActive(false);

    }

    /// <summary>
    /// 皮肤
    /// </summary>
    public void openPifu()
    {
        Music.Instance().playSound("sd_anjian");
        // Moves the camera over 1 s; closePifu tweens it back to its lobby position.
        camera3d.transform.DOMove(new Vector3(0, 1.4f, 16), 1);
        bottomPanel.SetActive(false);
        pifuPanel.SetActive(true);
        // With level inactive, moveLeftUp and moveRightUp change pifuID instead of levelID.
        level.SetActive(false);
        HeroScript.Instance.showUpDataHero(pifuID);
        TalkingDataControl.OnEvent(1);

        // Both arrows are shown, then the one at whichever end pifuID has reached is hidden again.
        heroJiantou[0].SetActive(true);
        heroJiantou[1].SetActive(true);
        if (pifuID == 0)
        {
            heroJiantou[0].SetActive(false);
        }
        else if (pifuID == pifuObj.Length - 1)
        {
            heroJiantou[1].SetActive(false);
        }
    }
    public void closePifu()
    {
        Music.Instance().playSound("sd_anjian");
        camera3d.transform.DOMove(new Vector3(0, 6.8f, 2.5f), 1);
        bottomPanel.SetActive(true);
        pifuPanel.SetActive(false);
        level.SetActive(true);
        // Puts the character's rotation back to RoleAniCtro's stored initial rotation.
        RoleAniCtro.Instance.transform.rotation = RoleAniCtro.Instance.initRota;
    }
    /// <summary>
    /// 收集
    /// </summary>
    void setShoujiNum()
    {

        // The sprite arrays are indexed by levelID, so each needs one entry per level.
        mapName.sprite = mapNameSprite[levelID];
        int jiesuoMap = 0;
        // Level 0 has no requirement; for a later level the remaining count is the previous
        // level's Num minus its levelMi, for example 10 - 7 = 3.
        if (levelID > 0)
        {
            jiesuoMap = GameData.Instance.levelObj.dataArray[levelID - 1].Num - GameData.levelMi[levelID - 1];
        }
        shoujiImage.sprite = shoujiSprite[levelID];
        shoujiText.text = GameData.shoujiNum[levelID] + "/" + GameData.shoujiNumMax[levelID];
        // With no requirement left (0 or less), or on level 0, the start button replaces the
        // jiesuo group, so a negative count is never displayed.
        if (levelID < 1 || jiesuoMap < 1)
        {
            kaishi.SetActive(true);
            jiesuo.SetActive(false);
            jiesuohaixu.SetActive(false);
        }
        else
        {
            mapJiesuoNum.text = jiesuoMap.ToString();
            kaishi.SetActive(false);
            jiesuo.SetActive(true);
            // jiesuoMapSprite is offset by one because level 0 never reaches this branch.
            mapJiesuoImage.sprite = jiesuoMapSprite[levelID - 1];
            jiesuohaixu.SetActive(true);
        }
    }

    /// <summary>
    /// 左切换
    /// </summary>
    public void moveLeftDown()
    {
        buttonMove = true;
    }
    public void moveLeftUp()
    {
        // The active state of level tells which carousel these buttons currently drive.
        if (level.activeSelf)
        {
            if (levelID > 0)
            {
                // The tween targets the level being moved to before levelID changes: from 2 the
                // row is aligned on entry 1, e.g. entry 0 goes to 0 - 58.9 + 1.92 = -56.98 and
                // entry 1 to 1.92.
                if (levelID == 2)
                {
                    for (int i = 0; i < levelObj.Length; i++)
                    {
                        levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[1] + mapX[1], 0.5f).SetEase(Ease.OutQuart);
                    }
                }
                else if (levelID == 1)
                {
                    for (int i = 0; i < levelObj.Length; i++)
                    {
                        levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[0] + mapX[0], 0.5f).SetEase(Ease.OutQuart);
                    }
                }
                // Always true here because of the outer check; this is where levelID actually
                // decreases.
                if (levelID > 0)
                {
                    Music.Instance().playSound("sd_qiehuan");
                    levelID--;
                    levelJiantou[0].SetActive(true);
                    levelJiantou[1].SetActive(true);

                    // The camera colour and end arrows follow the new levelID; cases 0 and 2 also
                    // hide the arrow at that end.
                    switch (levelID)
                    {
                        case 0:
                            levelJiantou[0].SetActive(false);
                            camera3d.backgroundColor = new Color(rgb1[0] / 255, rgb1[1] / 255, rgb1[2] / 255, 1);//169, 241, 255
                            break;
                        case 1:
                            camera3d.backgroundColor = new Color(rgb2[0] / 255, rgb2[1] / 255, rgb2[2] / 255, 1);//128, 197, 255
                            break;
                        case 2:
                            levelJiantou[1].SetActive(false);
                            camera3d.backgroundColor = new Color(rgb3[0] / 255, rgb3[1] / 255, rgb3[2] / 255, 1);//133, 255, 235
                            break;
                    }
                    // Refreshes the labels for the newly selected level.
                    setShoujiNum();
                }
            }
        }
        else
        {
            // Moving left is refused at index 0, so pifuID never goes negative.
            if (pifuID > 0)
            {
                // RoleSkinCtro steps its own skin back alongside pifuID, so the two only stay
                // matched while every change goes through these handlers.
                RoleSkinCtro.Instance.LastRoleSkin();
                Music.Instance().playSound("sd_qiehuan");
                pifuID--;
                heroJiantou[0].SetActive(true);
                heroJiantou[1].SetActive(true);
                if (pifuID == 0)
                {
                    heroJiantou[0].SetActive(false);
                }
                else if (pifuID == pifuObj.Length - 1)
                {
                    heroJiantou[1].SetActive(false);
                }
                HeroScript.Instance.showUpDataHero(pifuID);
            }
        }
        buttonMove = false;
    }

    /// <summary>
    /// 右切换
    /// </summary>
    public void moveRightDown()
    {
        buttonMove = true;
    }
    public void moveRightUp()
    {
        if (level.activeSelf)
        {
            // Aligns the row on the next level before levelID increases: from 1 it targets entry
            // 2, so entry 2 goes to 115.1 - 115.1 + 7.25 = 7.25. From 2 nothing moves.
            if (levelID == 0)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[1] + mapX[1], 0.5f).SetEase(Ease.OutQuart);
                }
            }
            else if (levelID == 1)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[2] + mapX[2], 0.5f).SetEase(Ease.OutQuart);
                }
            }
            // The upper bound comes from levelObj.Length, while the tweens and the switch cover
            // only indices 0 to 2.
            if (levelID < levelObj.Length - 1)
            {
                Music.Instance().playSound("sd_qiehuan");
                levelID++;
                levelJiantou[0].SetActive(true);
                levelJiantou[1].SetActive(true);
                switch (levelID)
                {
                    case 0:
                        levelJiantou[0].SetActive(false);
                        camera3d.backgroundColor = new Color(rgb1[0] / 255, rgb1[1] / 255, rgb1[2] / 255, 1);//169, 241, 255
                        break;
                    case 1:
                        camera3d.backgroundColor = new Color(rgb2[0] / 255, rgb2[1] / 255, rgb2[2] / 255, 1);//128, 197, 255
                        break;
                    case 2:
                        levelJiantou[1].SetActive(false);
                        camera3d.backgroundColor = new Color(rgb3[0] / 255, rgb3[1] / 255, rgb3[2] / 255, 1);//133, 255, 235
                        break;
                }
                setShoujiNum();
                // Moving right hides the level dot, while moving left leaves it as it is.
                setHongdian(0, false);
            }
        }
        else
        {
            // Stops at the last pifuObj entry, so pifuObj's length sets how many entries can be
            // browsed.
            if (pifuID < pifuObj.Length - 1)
            {
                RoleSkinCtro.Instance.NextRoleSkin();
                Music.Instance().playSound("sd_qiehuan");
                pifuID++;
                heroJiantou[0].SetActive(true);
                heroJiantou[1].SetActive(true);
                if (pifuID == 0)
                {
                    heroJiantou[0].SetActive(false);
                }
                else if (pifuID == pifuObj.Length - 1)
                {
                    heroJiantou[1].SetActive(false);
                }
                HeroScript.Instance.showUpDataHero(pifuID);
            }
        }
        buttonMove = false;
    }
    /// <summary>
    /// 停止滑动
    /// </summary>
    public void moveStop()
    {
        // Returns the row to the resting position of the current level over 0.5 s; in the pifu
        // panel only buttonMove is reset.
        if (level.activeSelf)
        {
            if (levelID == 0)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    // For level 0 the entries go straight to their mapX1 values, because the
                    // shift, mapX[0] - mapX1[0], is zero.
                    levelObj[i].transform.DOMoveX(mapX1[i], 0.5f).SetEase(Ease.OutQuart);
                }
            }
            else if (levelID == 1)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[1] + mapX[1], 0.5f).SetEase(Ease.OutQuart);
                }
            }
            else if (levelID == 2)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[2] + mapX[2], 0.5f).SetEase(Ease.OutQuart);
                }
            }
        }
        buttonMove = false;
    }
    /// <summary>
    /// The same targets as moveStop but with a 0.01 s duration; init uses it so the lobby opens
    /// already in place.
    /// </summary>
    public void moveStop1()
    {
        if (level.activeSelf)
        {
            if (levelID == 0)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i], 0.01f).SetEase(Ease.OutQuart);
                }
            }
            else if (levelID == 1)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[1] + mapX[1], 0.01f).SetEase(Ease.OutQuart);
                }
            }
            else if (levelID == 2)
            {
                for (int i = 0; i < levelObj.Length; i++)
                {
                    levelObj[i].transform.DOMoveX(mapX1[i] - mapX1[2] + mapX[2], 0.01f).SetEase(Ease.OutQuart);
                }
            }
        }
        buttonMove = false;
    }

    public void jiesuoMap()
    {
        Music.Instance().playSound("sd_anjian");
        MyTips.Instance.openTips("场景未解锁");
    }
    public void buyPifu()
    {
        Music.Instance().playSound("sd_anjian");
        // The purchase itself is handled by HeroScript for the current pifuID.
        HeroScript.Instance.buyHero(pifuID);
    }

    /// <summary>
    /// 收集奖励
    /// </summary>
    public void shoujiJiangli()
    {
        // A reward needs at least shoujiNumMax items for the current level; the maximum is
        // subtracted instead of resetting to zero, so 12 collected with a maximum of 10 leaves 2.
        if (GameData.shoujiNum[levelID] >= GameData.shoujiNumMax[levelID])
        {
            Music.Instance().playSound("sd_shouji");
            GameData.shoujiNum[levelID] -= GameData.shoujiNumMax[levelID];
            // Called right after the subtraction so the counter text shows the new count.
            setShoujiNum();
            dianjitexiao.Play();
            dianjipiaojinbi.SetActive(true);
            // The coin icon restarts at the origin on each claim, flies to (99, 172) over 0.8 s
            // and is hidden by dianjipiaojinbiEnd when it arrives.
            dianjipiaojinbi.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            dianjipiaojinbi.GetComponent<RectTransform>().DOAnchorPos(new Vector2(99, 172), 0.8f).OnComplete(dianjipiaojinbiEnd);
            // The reward amount comes from GameData.shoujiJiangli for the same level and is passed
            // to Gold.Instance.setGold.
            Gold.Instance.setGold(GameData.shoujiJiangli[levelID]);
            MyTips.Instance.openTips("金币+" + GameData.shoujiJiangli[levelID]);
        }
        else
        {
            Music.Instance().playSound("sd_anjian");
            MyTips.Instance.openTips("数量不足");
        }
    }
    void dianjipiaojinbiEnd()
    {
        dianjipiaojinbi.SetActive(false);
    }

    /// <summary>
    /// 打开排行榜
    /// </summary>
    public void openPaihang()
    {

        // Setting the static flag keeps the ranking dot hidden for the rest of the process, as
        // setHongdian reads it on every call.
        hongdian_paihangbang = true;
        paihangHongdian.SetActive(false);
        if (shijieList.Count < 1)
        {
            openPaihangOK();
        }
        else
        {
            openPaihangOK();
        }
    }
    public void openPaihangOK()
    {
        // The world list (type 0) is always the tab shown first; the claim effect is hidden while
        // the ranking is open.
        setPaihangType(0);
        nameTextBg.text = GameData.myName;
        lingqutexiao.SetActive(false);
      

    }
    /// <summary>
    /// 关闭排行榜
    /// </summary>
    public void closePaihang()
    {
        OpenPaiHang = false;
        paihangPanel.SetActive(false);
        // The claim effect comes back only if today's claim is still open.
        if (GameData.jinriqiandao < 1)
        {
            lingqutexiao.SetActive(true);
        }
    }
    /// <summary>
    /// 排行榜改变
    /// </summary>
    /// <param name="type"></param>
    public void setPaihangType(int type)
    {
        // Any type other than 0 selects the personal list.
        if (type == 0)
        {
            setShijiepaihang();
        }
        else
        {
            setWodepaihang();
        }
    }
    void setShijiepaihang()
    {
        // Within this class only addPaihangPrefabs with type 0 adds to shijieList, so until rows
        // have been built each call starts the world-ranking request again instead of rebuilding.
        if (shijieList.Count < 1)
        {
            StartCoroutine(MyHttp.Instance.GetbbjWroldTop());
     
        }
        else
        {
            setShijiepaihangOK();
        }
    }
    public void setShijiepaihangOK()
    {
        // Only this world-list path activates paihangPanel; the personal path assumes it is
        // already open.
        paihangPanel.SetActive(true);
        shijie[0].SetActive(true);
        shijie[1].SetActive(false);
        wode[0].SetActive(false);
        wode[1].SetActive(true);
        // The list is cleared and every child of the row parent destroyed before rebuilding, so
        // rows are not duplicated; Destroy takes effect at the end of the frame, so childCount
        // stays stable during the loop.
        shijieList.Clear();
        for (int i = 0; i < paihangPrefabsParent.childCount; i++)
        {
            Destroy(paihangPrefabsParent.GetChild(i).gameObject);
        }
        // Rows are added in WorldRanks order, so shijieList[i] matches WorldRanks[i]; setMyNameOK
        // relies on that.
        for (int i = 0; i < GameData.WorldRanks.Count; i++)
        {
            addPaihangPrefabs(0, i);
        }
        // Scrollbar reset is delayed 0.1 s so it happens after the rows created in this call have
        // been through a layout pass.
        Invoke("setValue", 0.1f);
    }
    void setWodepaihang()
    {
        // Same pattern as the world list: an empty wodeList starts the personal-ranking request,
        // otherwise the rows are rebuilt.
        if (wodeList.Count < 1)
        {
            StartCoroutine(MyHttp.Instance.GetbbjSelfTop());
            
        }
        else
        {
            setWodepaihangOK();
        }
    }
    public void setWodepaihangOK()
    {
        shijie[0].SetActive(false);
        shijie[1].SetActive(true);
        wode[0].SetActive(true);
        wode[1].SetActive(false);
        wodeList.Clear();
        for (int i = 0; i < paihangPrefabsParent.childCount; i++)
        {
            Destroy(paihangPrefabsParent.GetChild(i).gameObject);
        }
        for (int i = 0; i < GameData.MyRanks.Count; i++)
        {
            addPaihangPrefabs(1, i);
        }
        Invoke("setValue", 0.1f);
    }
    void setValue()
    {
        // Sets the scrollbar to the end of its 0 to 1 range.
        paihangScrollbar.value = 1;
    }
    /// <summary>
    /// 排行榜预制
    /// </summary>
    public void addPaihangPrefabs(int type, int id)
    {
        // Expected prefab children: 0 the first rank digit, holding the further digit images as
        // its own children, 1 an icon, 2 the name text, 3 the score text, 4 an object shown only
        // on the player's own row.
        GameObject temp = Instantiate(paihangPrefabs, Vector3.zero, Quaternion.identity);
        temp.transform.name = id + "";
        // Setting parent this way keeps the world transform, so scale and local position are reset
        // to identity and zero right after.
        temp.transform.parent = paihangPrefabsParent;
        temp.transform.localScale = Vector3.one;
        temp.GetComponent<RectTransform>().localPosition = Vector3.zero;
        int tempInt = 1;

        if (type == 0)
        {
            // A row whose uid matches MyData.myUid gets the second background, white text, child 4
            // shown and GameData.myName instead of the name from the ranking data.
            if (!GameData.WorldRanks[id].uid.Equals(MyData.myUid))
            {
                temp.GetComponent<Image>().sprite = paihangBg[0];
                temp.transform.GetChild(4).gameObject.SetActive(false);
                temp.transform.GetChild(2).GetComponent<Text>().color = new Color(219.0f / 255.0f, 98.0f / 255.0f, 0.0f / 255.0f);
                temp.transform.GetChild(3).GetComponent<Text>().color = new Color(219.0f / 255.0f, 98.0f / 255.0f, 0.0f / 255.0f);
                temp.transform.GetChild(2).GetComponent<Text>().text = GameData.WorldRanks[id].name;
            }
            else
            {
                temp.GetComponent<Image>().sprite = paihangBg[1];
                temp.transform.GetChild(4).gameObject.SetActive(true);
                temp.transform.GetChild(2).GetComponent<Text>().color = Color.white;
                temp.transform.GetChild(3).GetComponent<Text>().color = Color.white;
                temp.transform.GetChild(2).GetComponent<Text>().text = GameData.myName;
            }
            // The entry's id selects the jiIcon sprite, so it must be a valid index into jiIcon.
            temp.transform.GetChild(1).GetComponent<Image>().sprite = jiIcon[GameData.WorldRanks[id].id];
            temp.transform.GetChild(3).GetComponent<Text>().text = GameData.WorldRanks[id].score + "米";
            // Rank is stored from zero, so the number shown is rank + 1: stored rank 0 displays 1.
            tempInt = GameData.WorldRanks[id].rank + 1;
        }
        else
        {
            if (!GameData.MyRanks[id].uid.Equals(MyData.myUid))
            {
                temp.GetComponent<Image>().sprite = paihangBg[0];
                temp.transform.GetChild(4).gameObject.SetActive(false);
                temp.transform.GetChild(2).GetComponent<Text>().color = new Color(219.0f / 255.0f, 98.0f / 255.0f, 0.0f / 255.0f);
                temp.transform.GetChild(3).GetComponent<Text>().color = new Color(219.0f / 255.0f, 98.0f / 255.0f, 0.0f / 255.0f);
                temp.transform.GetChild(2).GetComponent<Text>().text = GameData.MyRanks[id].name;
            }
            else
            {
                temp.GetComponent<Image>().sprite = paihangBg[1];
                temp.transform.GetChild(4).gameObject.SetActive(true);
                temp.transform.GetChild(2).GetComponent<Text>().color = Color.white;
                temp.transform.GetChild(3).GetComponent<Text>().color = Color.white;
                temp.transform.GetChild(2).GetComponent<Text>().text = GameData.myName;
            }
            temp.transform.GetChild(1).GetComponent<Image>().sprite = jiIcon[GameData.MyRanks[id].id];
            temp.transform.GetChild(3).GetComponent<Text>().text = GameData.MyRanks[id].score + "米";
            tempInt = GameData.MyRanks[id].rank + 1;
        }
        // Subtracting 48, the code of the character '0', turns each digit character into a
        // paihangNum index from 0 to 9.
        char[] chars = tempInt.ToString().ToCharArray();
        // Numbers longer than three digits have their digit group scaled to 0.6.
        if (tempInt.ToString().Length > 3)
        {
            temp.transform.GetChild(0).rectTransform().localScale = new Vector2(0.6f, 0.6f);
        }
        // Up to six digits are drawn: digit 0 uses child 0's own image and digits 1 to 5 use its
        // children 0 to 4; unused children are hidden, so child 0 needs at least five children.
        for (int i = 0; i < 6; i++)
        {
            if (i < tempInt.ToString().Length)
            {
                if (i == 0)
                {
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).GetComponent<Image>().sprite = paihangNum[chars[i] - 48];
                }
                else
                {
                    temp.transform.GetChild(0).GetChild(i - 1).gameObject.SetActive(true);
                    temp.transform.GetChild(0).GetChild(i - 1).GetComponent<Image>().sprite = paihangNum[chars[i] - 48];
                }
            }
            else
            {
                temp.transform.GetChild(0).GetChild(i - 1).gameObject.SetActive(false);
            }
        }
        // The digit group's x is a base minus 12 per extra digit, with a larger base for longer
        // numbers: 3 digits give 48 - 24 = 24, 4 digits 60 - 36 = 24, 5 digits 66 - 48 = 18. The y
        // position is kept.
        if (tempInt.ToString().Length < 4)
        {
            temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(48 - (chars.Length - 1) * 12, temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
        }

        else if (tempInt.ToString().Length == 4)
        {
            temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(60 - (chars.Length - 1) * 12, temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
        }
        else if (tempInt.ToString().Length == 5)
        {
            temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(66 - (chars.Length - 1) * 12, temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
        }
        else
        {
            temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(72 - (chars.Length - 1) * 12, temp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.y);
        }
        // Each row is tracked in the list for its tab; these lists are what setShijiepaihang and
        // setWodepaihang check before requesting data again.
        if (type == 0)
        {
            shijieList.Add(temp);
        }
        else
        {
            wodeList.Add(temp);
        }
    }

    /// <summary>
    /// 随机名称
    /// </summary>
    public void suijiName()
    {
        string name = string.Empty;
        // Next's upper bound is exclusive, so each pick is a valid index; the name is one xingObj
        // entry followed by one mingObj entry.
        name += GameData.Instance.xingObj.dataArray[rand.Next(0, GameData.Instance.xingObj.dataArray.Length)].Xing;
        name += GameData.Instance.mingObj.dataArray[rand.Next(0, GameData.Instance.mingObj.dataArray.Length)].Ming;
        nameTextBg.text = name;
    }
    /// <summary>
    /// Holds the requested name between setMyName and setMyNameOK, which commits it to
    /// GameData.myName.
    /// </summary>
    string myName;
    /// <summary>
    /// 设置玩家名称
    /// </summary>
    public void setMyName()
    {
        // Typed text in nameText takes precedence; the generated name in nameTextBg is used only
        // when nameText is empty.
        if (nameText.text != null && !nameText.text.Equals(string.Empty))
        {
            if (nameText.text.Equals(GameData.myName))
            {
                MyTips.Instance.openTips("昵称相同，无法修改");
                return;
            }
            // Length counts UTF-16 code units, so the limit is six of those.
            if (nameText.text.Length > 6)
            {
                MyTips.Instance.openTips("最多输入6个字");
                return;
            }
            Debug.Log("手动输入名称");
            myName = nameText.text;
            // A name upload is started only when GameData.rankOK is above 0 and GameData.isMinGan
            // rejects nothing.
            if (GameData.rankOK > 0)
            {
                if (GameData.isMinGan(myName))
                {
                    MyTips.Instance.openTips("存在敏感字不能使用，请修改！");
                }
                else
                {
                    StartCoroutine(MyHttp.Instance.GetbbjUpName(myName));
                }
            }
            else
            {
                MyTips.Instance.openTips("上传个人成绩后可修改昵称");
            }
        }
        else if (nameTextBg.text != null && !nameTextBg.text.Equals(string.Empty))
        {
            if (nameTextBg.text.Equals(GameData.myName))
            {
                MyTips.Instance.openTips("昵称相同，无法修改");
                return;
            }
            Debug.Log("随机名称");
            MyTips.Instance.openTips("修改成功");
            myName = nameTextBg.text;
            if (GameData.rankOK > 0)
            {
                if (GameData.isMinGan(myName))
                {
                    MyTips.Instance.openTips("存在敏感字不能使用，请修改！");
                }
                else
                {
                    StartCoroutine(MyHttp.Instance.GetbbjUpName(myName));
                }
            }
            else
            {
                MyTips.Instance.openTips("上传个人成绩后可修改昵称");
            }
        }
    }

    public void setMyNameOK()
    {
        // Commits the name held in myName and patches the player's world-ranking row in place
        // instead of rebuilding the list.
        GameData.myName = myName;
        for (int i = 0; i < GameData.WorldRanks.Count; i++)
        {
            Debug.Log(GameData.WorldRanks[i].uid + "                     " + MyData.myUid);
            // The index from WorldRanks is used on shijieList, which holds only while both have
            // the same order and length, as setShijiepaihangOK builds them.
            if (GameData.WorldRanks[i].uid.Equals(MyData.myUid))
            {
                Debug.Log("ssssssssssssssssssssssssssssssssssssssssssssss");
                shijieList[i].transform.GetChild(2).GetComponent<Text>().text = myName;
                break;
            }
        }
    }

    /// <summary>
    /// 领取每日签到
    /// </summary>
    public void lingquJiangli()
    {
        // A jinriqiandao value below 1 allows one claim of 300 gold; the flag is then set to 1 and
        // saved at once, so a second tap only shows the tip.
        if (GameData.jinriqiandao < 1)
        {
            Music.Instance().playSound("sd_zaixian");
            kelingqu.SetActive(false);
            lingqutexiao.SetActive(false);
            mingrilingqu.SetActive(true);
            // The icon animation runs as a coroutine and its tweens finish on their own after the
            // reward is already granted and saved.
            StartCoroutine(lingqujinbitexiao());
            Gold.Instance.setGold(300);
            MyTips.Instance.openTips("金币+" + 300);
            GameData.jinriqiandao = 1;
            SaveData.save();
        }
        else
        {
            MyTips.Instance.openTips("不要心急，明日可领取");
        }
    }
    /// <summary>
    /// Starts five icons 0.2 s apart, each tweening to (-117, 152) over 0.5 s, so lingqutexiao1
    /// needs at least five entries.
    /// </summary>
    IEnumerator lingqujinbitexiao()
    {
        // Reset before the first tween so the completion callbacks hide icons from index 0 upward.
        texiaoID = 0;
        lingqutexiao1[0].gameObject.SetActive(true);
        lingqutexiao1[0].DOLocalMove(new Vector2(-117, 152), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        lingqutexiao1[1].gameObject.SetActive(true);
        lingqutexiao1[1].DOLocalMove(new Vector2(-117, 152), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        lingqutexiao1[2].gameObject.SetActive(true);
        lingqutexiao1[2].DOLocalMove(new Vector2(-117, 152), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        lingqutexiao1[3].gameObject.SetActive(true);
        lingqutexiao1[3].DOLocalMove(new Vector2(-117, 152), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);
        yield return new WaitForSeconds(0.2f);
        lingqutexiao1[4].gameObject.SetActive(true);
        lingqutexiao1[4].DOLocalMove(new Vector2(-117, 152), 0.5f).SetEase(Ease.OutCirc).OnComplete(closeLingqujinbitexiao);

    }


    /// <summary>
    /// All tweens last the same time and start in order, so they complete in order and texiaoID
    /// always points to the icon that just finished; it stops at 4, the last index.
    /// </summary>
    void closeLingqujinbitexiao()
    {
        lingqutexiao1[texiaoID].gameObject.SetActive(false);
        if (texiaoID < 4)
        {
            texiaoID++;
        }
    }
    //显示红点
    public void setHongdian(int type, bool boo = true)
    {
        // Type 0 just applies boo to levelHongdian; type 1 ignores boo and recomputes
        // pifuHongdian.
        if (type == 0)
        {
            levelHongdian.SetActive(boo);
        }
        else if (type == 1)
        {
            // The dot shows if any entry with Pricetype 0 is not owned (pifu value 0) and
            // GameData.gold covers its Price; the loop stops at the first match.
            pifuHongdian.SetActive(false);
            for (int i = 0; i < GameData.Instance.heroObj.dataArray.Length; i++)
            {
                if (GameData.Instance.heroObj.dataArray[i].Pricetype == 0)
                {
                    if (GameData.pifu[i] == 0)
                    {
                        if (GameData.gold >= GameData.Instance.heroObj.dataArray[i].Price)
                        {
                            pifuHongdian.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }
        // Runs for every type, so any call also refreshes the ranking dot from the static flag.
        if (!hongdian_paihangbang)
        {
            paihangHongdian.SetActive(true);
        }
        else
        {
            paihangHongdian.SetActive(false);
        }

    }

    public void setYinyue()
    {
        // GameData.setYinyue updates GameData.yinyue first, then the on/off pair mirrors the new
        // value.
        GameData.setYinyue();
        if (GameData.yinyue > 0)
        {
            yinyueOn.SetActive(true);
            yinyueOff.SetActive(false);
        }
        else
        {
            yinyueOn.SetActive(false);
            yinyueOff.SetActive(true);
        }
    }
    public void setYinxiao()
    {
        // Same pattern as setYinyue, for GameData.yinxiao and its own pair of objects.
        GameData.setYinxiao();
        if (GameData.yinxiao > 0)
        {
            yinxiaoOn.SetActive(true);
            yinxiaoOff.SetActive(false);
        }
        else
        {
            yinxiaoOn.SetActive(false);
            yinxiaoOff.SetActive(true);
        }
    }
    public void openShop(int id)
    {
        Music.Instance().playSound("sd_anjian");
        // Only ids 0 and 1 reach Shop; any other id just plays the button sound.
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

    public void openLibao(int id)
    {
    }

    public GameObject[] neirongObj;
    public GameObject banhao;
    public GameObject xieyi;
    public GameObject duihao;
    public GameObject xieyiPanel;
    /// <summary>
    /// Mirrors duihao's active state; both start true, and openDuihao flips them together.
    /// </summary>
    bool xieyiBoo = true;
    public void startGame()
    {
        Music.Instance().playSound("sd_game");
        // The checks run in a fixed order: the agreement mark, then whether pifuID is unlocked in
        // GameData.pifu, then whether the level is unlocked; each failure shows a tip and returns.
        if (!duihao.activeSelf)
        {
            MyTips.Instance.openTips("请先同意用户协议");
            return;
        }
        if (GameData.pifu[pifuID] < 1)
        {
            MyTips.Instance.openTips("该角色未解锁");
            // A locked pifuID opens the pifu panel at that entry so it can be bought.
            openPifu();
            return;
        }
        if (GameData.UnLockNewScene[levelID] < 1)
        {
            jiesuoMap();
            // A locked level closes the pifu panel, which moves the camera back and shows the
            // level row again.
            closePifu();
            return;
        }
        // The selections are written to GameData before the delayed load, so startGame1 and the
        // loaded scene read them from there.
        GameData.heroID = pifuID;
        GameData.levelID = levelID;
        if (levelID == 1)
        {
            TalkingDataControl.OnEvent(2);
        }
        else if (levelID == 2)
        {
            TalkingDataControl.OnEvent(3);
        }
        // The scene load runs 0.1 s later through Invoke on the method name, so a rename of
        // startGame1 must also change this string.
        Invoke("startGame1", 0.1f);
    }
    void startGame1()
    {
        // Guide progress below 3 restarts at 0, so values 1 and 2 count as not done.
        if (GameData.guideProgress < 3)
        {
            GameData.guideProgress = 0;
        }
        // With the guide enabled and progress 0, the tutorial scene loads; otherwise the name is
        // built from levelID, so level 2 loads "Level0_2".
        if (FrameworkInit.Instance.isShowGuide && GameData.guideProgress == 0)
        {
            LoadLevel.loadLevel("Level_0_00");
        }
        else
        {
            LoadLevel.loadNewLevel("Level0_" + GameData.levelID);
        }
        // siwangcishu is reset and saved on every start.
        GameData.siwangcishu = 0;
        SaveData.save();
    }
    public void back()
    {
        LoadLevel.loadNewLevel(LoadLevel.SceneName.StartHUD.ToString());
    }
    public void OpenGushi()
    {
        LoadLevel.loadNewLevel(LoadLevel.SceneName.StartHUD.ToString());
    }
    /// <summary>
    /// 横板初始化
    /// </summary>
    void banhaoInit()
    {
        // Hides all neirongObj entries behind the banhao overlay and sets the agreement mark; the
        // mark starts on, matching xieyiBoo's initial true.
        for (int i = 0; i < neirongObj.Length; i++)
        {
            neirongObj[i].SetActive(false);
        }
        banhao.SetActive(true);
        duihao.SetActive(true);
        xieyi.SetActive(false);
        closeXieyiPanel();
    }
    public void banhaoJixu()
    {
        banhao.SetActive(false);
        // isGame counts calls up to 2 and is saved each time; once it has reached 2 the agreement
        // panel is closed here as well.
        if (GameData.isGame < 2)
        {
            GameData.isGame++;
            SaveData.save();
        }
        else
        {
            closeXieyiPanel();
        }
        // Shows the objects that banhaoInit hid.
        for (int i = 0; i < neirongObj.Length; i++)
        {
            neirongObj[i].SetActive(true);
        }
    }
    public void opneXieyiPanel()
    {
        xieyiPanel.SetActive(true);
    }
    public void closeXieyiPanel()
    {
        xieyiPanel.SetActive(false);
    }
    public void openDuihao()
    {
        // startGame reads duihao's active state, so clearing the mark here blocks the game from
        // starting.
        xieyiBoo = !xieyiBoo;
        duihao.SetActive(xieyiBoo);
    }
    public void linkMoreGame()
    {
        // The link call is made only on Android and does nothing on other platforms.
        if (Application.platform == RuntimePlatform.Android)
        {
            SdkControl._Instance.linkMoreGame();
        }
    }
}
