/*
 * Drives a side-scrolling run along the x axis from Update. Each frame it measures the player's
 * distance, builds road pieces ahead and destroys ones left behind, and does the same for
 * background map blocks. It also places flags, props, shop roles and task boards at distance
 * intervals, raises difficulty every 20 units and tracks the active task. Road pieces come from
 * SelectRoad and are laid end to end at roadLength, and CreatFlag drops a flag whenever a piece
 * would reach the next flag position. Task boards follow a TaskState machine kept in a static
 * field: a click in UpDate_Ray sets Runnig, RefreshCurrentTaskInfo turns that into Succeed or
 * Defeat, and RefreshTaskBoard decides when the next board appears and which task it shows. Init
 * runs in Awake because Start copies the entry distance Init read from the save.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Inspector choice that Init turns into degree 0, 1 or 2 in declaration order.
    /// </summary>
    public enum HardDegree
    {
        Simple,
        Common,
        Hard
    }

    /// <summary>
    /// Set in Awake; if several StageManagers exist, Instant refers to whichever woke last.
    /// </summary>
    public static StageManager Instant;

    public Transform targetCamera; //相机
    public Transform target; //主角

    public GameObject[] maps; //未来起始屏障
    public GameObject[] roads; //道路
    public Map staticMap;//静态地图
    public GameObject prop; //道具
    public ShopRole shopRole;//商店角色
    public GameObject qizi;//跑道起始的旗子
    public GameObject[] Tips_pre; //提示
    public GameObject UnlockNextSceneTips;//解锁新角色
    public GameObject TaskBoard;//任务板
    public GameObject TaskBoard_TX;//小黑

    public Transform roadRoot;//道路根节点
    public Transform mapRoot; //地图根节点
    public Transform flagRoot;//起始标记根节点
    public Transform TaskBoardRoot;//

    public HardDegree hardDegree;//游戏难度
    /// <summary>
    /// Static, so the task state is shared by all instances and outlives a scene reload. Start
    /// resets it to FirstEnterGameRefreshTask, and UpDate_Ray and RefreshCurrentTaskInfo write it
    /// directly rather than through SetTaskState.
    /// </summary>
    static TaskState current_state_enum;//看板当前状态
    private int degree; //游戏难度索引

    /// <summary>
    /// Only y and z are used when placing roads. InitStage and InitStage_Copy overwrite x with the
    /// starting distance, and CreatRoad takes x from roadLength instead.
    /// </summary>
    private Vector3 roadInitPos = new Vector3(20, 0, 3); //初始化道路位置
    /// <summary>
    /// Likewise only y and z matter, because CreatMap places each block at x = mapLength.
    /// </summary>
    private Vector3 mapInitPos = new Vector3(-2.5f, 0, -3); //初始化地图位置
    /// <summary>
    /// Captured in Init before InitStage moves the player, so y and z keep the scene's original
    /// player height and depth for every later repositioning.
    /// </summary>
    private Vector3 targetPos; //玩家初始位置
    private Vector3 mapPos; //原始地图位置
    private Vector3 roadPos; //原始道路位置

    /// <summary>
    /// Never assigned, so as a readonly float it stays 0, and fixedPos is just the player's x
    /// truncated to an int.
    /// </summary>
    private readonly float xStart; //路程初始位置
    [HideInInspector]
    public float realLength; //真实路程
    private float realLength_copy; //真实路程(重制后)
    private float StartPosition;

    /// <summary>
    /// x coordinate where the next road piece is placed. It grows by each new piece's length, so it
    /// always marks the far end of the built road.
    /// </summary>
    private float roadLength; //道路长度
    private float roadLength_Copy; //道路长度(重制后)
    /// <summary>
    /// Far end of the generated background blocks, advanced by each block's GetLength.
    /// </summary>
    private float mapLength; //地图长度

    /// <summary>
    /// Generated road pieces in placement order. Index 0 is the oldest and is the only one
    /// considered for removal.
    /// </summary>
    List<Road> roadList = new List<Road>(); //道路容器
    /// <summary>
    /// Pieces created by InitStage, InitStage_Copy and OriginPointInit outside roadList;
    /// InitStage_Copy destroys all of them when the road is rebuilt.
    /// </summary>
    List<GameObject> RoadMiddle = new List<GameObject>();//中途创建的道路
    List<FlagMarkCtro> qiziList = new List<FlagMarkCtro>(); //起跑线跑道标记容器
    List<Tips> tipsList = new List<Tips>(); //提示容器
    List<Map> mapList = new List<Map>(); //未来地图容器
    List<ShopRole> shopRoleList = new List<ShopRole>(); //角色商店容器

    List<GameObject> TaskList = new List<GameObject>();//任务板容器

    List<GameObject> extraRoadList = new List<GameObject>();

    private GameObject staticRoad; //静态道路

    /// <summary>
    /// Saved distance for the current level. SetMarkPos writes it to GameData.levelMi, and
    /// FixedPointInit puts the player back here.
    /// </summary>
    private int markPos; //玩家旗子的位置信息
    /// <summary>
    /// Player x truncated toward zero, refreshed first in every Update so later steps in the same
    /// frame see the current value.
    /// </summary>
    private int fixedPos; //玩家真实位置
    private int fixedPos_copy; //玩家真实位置(重制后)
    /// <summary>
    /// Distance the current run started from; realLength is measured from here.
    /// </summary>
    private int enterPos; //原点位置
    /// <summary>
    /// Base distance for the shop-role and prop schedules. RefreshLenght moves it to MianFeiPiFu
    /// when role 1 is spawned there.
    /// </summary>
    private int initPos; //商店角色生成初始化位置

    /// <summary>
    /// Base distance for the task-board schedules, moved by Set_initPos after certain boards.
    /// </summary>
    private int initPos_task; //任务板刷新的初始化的位置
    private int initPos_Temp; //任务板刷新的初始化的位置  



    private int TaskFinishedPos; //玩家完成任务的位置
    private int enterPos_copy; //原点位置(重制后)
    /// <summary>
    /// Part of realLength_copy already turned into difficulty steps. It grows by 20 per step and is
    /// cleared by InitStage, FixedPointInit and OriginPointInit.
    /// </summary>
    private int addDiffPos; //每次增加难度后，距离的增加量

    /// <summary>
    /// Written every frame by JiLuJuLi with the player's x truncated to an int.
    /// </summary>
    public int Mi;      //配合BBJ_BZ使用    控制地板间隙BBJ_DaXiao

    /// <summary>
    /// Running offset added to BBJShuJu.GetFlagRate to give the next flag position; each flag
    /// placed adds one more rate to it.
    /// </summary>
    private int flag_i; //配合BBJ_BZ使用
    /// <summary>
    /// At 0, CreatRoad picks with the unweighted SelectRoad(). Any piece with index below 4
    /// increments it, and index 4 or above sets it back to 0.
    /// </summary>
    private int road_index; //配合BBJ_BZ使用
    /// <summary>
    /// Running sum of BBJShuJu.BBj_DaXiao over every piece created.
    /// </summary>
    private int kuandu;//将所有路的长度求和看是否大于当前所处的档次区域   

    /// <summary>
    /// Multiplier for the prop schedule: the next prop is due when fixedPos - initPos exceeds 100 *
    /// propCount - 10.
    /// </summary>
    private int propCount = 1; //道具的倍数

    /// <summary>
    /// Tip ids that CreatTip chooses among at random.
    /// </summary>
    private int[] TipsArray = { 0, 2, 3 }; //提示数组

    private int DisplayRole = 1; //商店角色倍数
    /// <summary>
    /// Each counter scales the spacing of its own board schedule. Reset sets them all back to 1 on
    /// every frame a task runs.
    /// </summary>
    private int TaskDisplay_int = 1;//任务板刷新倍数
    private int TaskDisplay100_int = 1;//任务板刷新倍数
    private int TaskDisplayDefeat_int = 1;
    private int TaskDisplayChenggong300_int = 1;
    private int TaskDisplayNoTask_int = 1;

    /// <summary>
    /// Spacings for the board schedules: Mi300 (200) for the first board and Mi100 for later ones.
    /// Mi10 serves both as the early trigger margin and as the distance ahead of the player where a
    /// board is placed.
    /// </summary>
    private int Mi300 = 200;
    private int Mi100 = 100;
    private int Mi10 = 10;

    /// <summary>
    /// Cumulative probability carried through the loop in SelectRoad(int). CreatRoad clears it
    /// after each piece so the next selection starts from 0.
    /// </summary>
    private float Random1;//每次给上当前随机概率导致路的概率分配错乱
    private int temp; //用于速度增加提示信息

    private int current_taskIndex; //玩家点了第几个任务计算出来的任务索引
    public int PengdaoQiziSetYiCi = 0; //用来控制碰倒一次设置一次跑道  
    /// <summary>
    /// Distance from which the running task is measured. It is set to the player's x when a board
    /// is clicked and to markPos by RecordHistoryTaskDistance.
    /// </summary>
    private int TaskEnterPos;  //任务开始时候的起点坐标
    /// <summary>
    /// Task distance covered before earlier deaths. It is subtracted from the remaining distance
    /// for type 1 and type 2 tasks, and cleared every frame no task runs.
    /// </summary>
    private int TotalWeiYi;//失败偏移量
    /// <summary>
    /// Task id shown on boards in the FirstEnterGameRefreshTask, NormalRefeshTask and NoTask
    /// states.
    /// </summary>
    private int CurrentRenWuID;//当前第几个任务
    /// <summary>
    /// Task id picked by the most recent CreatTaskBoard call made outside Defeat.
    /// </summary>
    private int renwuID;//第一次刷新的任务数ID
    /// <summary>
    /// Copied from renwuID every frame a task runs, so a board placed during Defeat shows the id
    /// that was current while the task ran.
    /// </summary>
    private int LastrenwuID;//上一个任务数ID

    private int PaiZiNanDu; //每次变化一次多少个位移进行刷新一次路径；
    private float shopRoleRate = 150;//角色商店升级刷新出背景板的频率   

    private int fixedPos_Temp;
    private int IncreaseDifficutyTimes;
    /// <summary>
    /// Distance where role 1 is placed. Its prompt is armed at MianFeiPiFu - 10 and opens past
    /// MianFeiPiFu - 2.
    /// </summary>
    public int MianFeiPiFu = 150;

    private float shopRoleLength; //商店背景板的总的长度
    private float TaskLength;
    private float SaveShopRoleLength;
    private float SaveTaskBoardLength;
    /// <summary>
    /// A new block is generated while fewer than this many units of map remain ahead of the player.
    /// </summary>
    private readonly float addMapDis = 50; //需要向后添加地图块的临界值
    /// <summary>
    /// The oldest block is removed once the player is more than this far past its x.
    /// </summary>
    private readonly float removeMapDis = 200; //需要向后移除地图块的临界值  
    public int DeathPoint; //记录玩家死亡的点

    /// <summary>
    /// Seconds elapsed in a type 1 task. CountTime advances it, and it is cleared whenever no task
    /// runs.
    /// </summary>
    private float Timer_fl; //计时

    /// <summary>
    /// While true, RefreshGameDifficulty shows no tips; coroutines set it back to false 3 seconds
    /// after it is raised.
    /// </summary>
    private bool isPopOutNewScene = false; //是否在弹出解锁新角色弹窗
    private bool isPopOutTips = false;//是否在提示信息
    private bool StartTask_bool;
    /// <summary>
    /// Gate for the Succeed, Defeat and NormalRefeshTask board schedules. The Runnig state clears
    /// it every frame, and only SetStartNormal_EndNormalRefreshTask sets it.
    /// </summary>
    private bool HitFlag;
    /// <summary>
    /// Set to DisPlay for 2 seconds after a task succeeds or fails; RefreshGameDifficulty shows no
    /// tips meanwhile.
    /// </summary>
    private TaskInfoState HasTaskInfo = TaskInfoState.NoDisPlay;

    /// <summary>
    /// Init runs in Awake so that the saved distance, enterPos and the starting road exist before
    /// this object's Start, which reads enterPos.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    void Start()
    {
        // Places the flag for distance 0 and registers it, so the three-flag cap in RefreshRoad
        // covers it too.
        GameObject qiz = Instantiate(qizi, new Vector3(0, 0, 4.19f), Quaternion.identity);
        qiz.transform.parent = flagRoot;
        qiz.GetComponent<FlagMarkCtro>().DisplayData(0);
        qiziList.Add(qiz.GetComponent<FlagMarkCtro>());
        // Both schedules start counting from the saved entry distance read in Init.
        initPos = enterPos;
        initPos_task = enterPos;

        // Arms the first-board schedule. Because the field is static, this also overwrites any
        // state left from a previous scene.
        current_state_enum = TaskState.FirstEnterGameRefreshTask;
    }

    void Update()
    {
        // Order matters: RefreshLenght updates fixedPos before the road, board, difficulty and
        // task steps read it.
        RefreshLenght();
        RefreshRoad();
        RefreshTaskBoard();
        RefreshMap();
        RefreshGameDifficulty();
        // Pushes this level's GameData.nandu value into BBJShuJu every frame.
        BBJShuJu.ChangeFlySpeed(GameData.nandu[GameData.levelID]);
        UnLockNewScene();

        RefreshCurrentTaskInfo();
    }

    /// <summary>
    /// 游戏初始化
    /// </summary>
    void Init()
    {
        Instant = this;

        switch (hardDegree)
        {
            case HardDegree.Simple:
                degree = 0;
                break;
            case HardDegree.Common:
                degree = 1;
                break;
            case HardDegree.Hard:
                degree = 2;
                break;
        }

        // mapPos keeps the static map's authored local y and z; InitStage replaces only its x.
        mapPos = staticMap.gameObject.transform.localPosition;
        roadPos = new Vector3(0, 0, 3);

        targetPos = target.position;

        //从存档里读取旗子的位置信息
        InitStage(GameData.levelMi[GameData.levelID]);
    }

    /// <summary>
    /// Saves at once through SaveData.save, so the next Init and the InitStage_Copy call in
    /// FixedPointInit both start from this distance.
    /// </summary>
    public void SetMarkPos(int markPos)
    {
        this.markPos = markPos;
        GameData.levelMi[GameData.levelID] = markPos;
        SaveData.save();
    }

    /// <summary>
    /// 玩家死亡位置
    /// </summary>
    /// <returns></returns>
    public int GetMarkPos()
    {
        return markPos;
    }

    /// <summary>
    /// 获取玩家当前位置
    /// </summary>
    /// <returns></returns>
    public int GetFixedPos()
    {
        return fixedPos;
    }

    /// <summary>
    /// 初始化游戏环境
    /// </summary>
    /// <param name="luCheng"></param>
    private void InitStage(int luCheng)
    {
        // enterPos and its copy restart at the saved distance and addDiffPos returns to 0, so
        // difficulty steps count afresh from here.
        enterPos = luCheng;
        enterPos_copy = luCheng;
        addDiffPos = 0;

        //重置静态地图到原点，防止重复加载时静态地图过大
        staticMap.gameObject.transform.localPosition = new Vector3(luCheng - staticMap.GetLength(), mapPos.y, mapPos.z);

        // Distance 0 gets a start piece set 20 units behind the origin, using RoadStart0 only on
        // level 0. Any other distance gets a RoadMiddle piece at that distance, tracked in
        // RoadMiddle so InitStage_Copy can remove it.
        if (luCheng == 0)
        {
            if (GameData.levelID == 0)
            {
                staticRoad = Instantiate(Resources.Load("Prefabs/Road/RoadStart0")) as GameObject;
            }
            else
            {
                staticRoad = Instantiate(Resources.Load("Prefabs/Road/RoadStart")) as GameObject;
            }

            staticRoad.transform.parent = roadRoot;
            staticRoad.transform.localPosition = new Vector3(luCheng - 20, roadPos.y, roadPos.z);
        }
        else
        {
            staticRoad = Instantiate(Resources.Load("Prefabs/Road/RoadMiddle")) as GameObject;
            RoadMiddle.Add(staticRoad);
            staticRoad.transform.parent = roadRoot;
            staticRoad.transform.localPosition = new Vector3(luCheng, roadPos.y, roadPos.z);
        }

        //重置相机
        targetCamera.position = new Vector3(luCheng + 0.5f - 20, targetCamera.position.y, targetCamera.position.z);
        //设置玩家
        if(GameData.FirstPlay==0)
        {
            // With FirstPlay 0 the player starts 20 units back, level with the camera. Otherwise
            // the player stands at the saved distance while the camera is still 20 units behind;
            // for luCheng 0 the player is at x -19.5 in the first case and 0.5 in the second.
            target.position = new Vector3(luCheng + 0.5f-20, targetPos.y, targetPos.z);
        }
        else
        {
            target.position = new Vector3(luCheng + 0.5f, targetPos.y, targetPos.z);
        }
       

        // Map and road generation resume from the saved distance, so RefreshRoad and RefreshMap
        // start filling ahead of it on the next frame.
        mapLength = luCheng;
        mapInitPos = new Vector3(luCheng, mapInitPos.y, mapInitPos.z);

        roadLength = luCheng;
        roadLength_Copy = luCheng;
        roadInitPos = new Vector3(roadLength, roadInitPos.y, roadInitPos.z);
    }

    /// <summary>
    /// [重要;不要删除]
    /// </summary>
    /// <param name="luCheng"></param>
    private void InitStage_Copy(int luCheng)
    {
        // Destroys every middle or origin piece created so far, including those left by
        // OriginPointInit, before a new base piece is placed.
        for (int i = 0; i < RoadMiddle.Count; i++)
        {
            Destroy(RoadMiddle[i].gameObject);
        }

        RoadMiddle.Clear();

        enterPos = luCheng;
        enterPos_copy = luCheng;
        addDiffPos = 0;

        //重置到原点初始化
        if (luCheng == 0)
        {
            // Only on this path is the previous staticRoad destroyed before its replacement is
            // created.
            Destroy(staticRoad);
            if (GameData.levelID == 0)
            {
                staticRoad = Instantiate(Resources.Load("Prefabs/Road/RoadStart0")) as GameObject;
            }
            else
            {
                staticRoad = Instantiate(Resources.Load("Prefabs/Road/RoadStart")) as GameObject;
            }

            staticRoad.transform.parent = roadRoot;
            staticRoad.transform.localPosition = new Vector3(luCheng - 20, roadPos.y, roadPos.z);
        }
        else
        {
            staticRoad = Instantiate(Resources.Load("Prefabs/Road/RoadMiddle")) as GameObject;
            RoadMiddle.Add(staticRoad);
            staticRoad.transform.parent = roadRoot;
            staticRoad.transform.localPosition = new Vector3(luCheng, roadPos.y, roadPos.z);
        }

        // Unlike InitStage, this moves neither the camera, the player nor the map, and leaves
        // roadLength_Copy alone; only road generation restarts at luCheng.
        roadLength = luCheng;
        roadInitPos = new Vector3(roadLength, roadInitPos.y, roadInitPos.z);
    }




    private void InitStageFromDeathPoint()
    {

    }

    /// <summary>
    /// 重置游戏环境，固定点复活
    /// </summary>
    public void FixedPointInit()
    {
        // Difficulty and realLength now count from markPos.
        enterPos = markPos;
        enterPos_copy = markPos;
        addDiffPos = 0;

        // With FirstPlay 1, all generated pieces are destroyed and the road is rebuilt from the
        // saved distance, which SetMarkPos keeps equal to markPos. Otherwise the player goes back
        // to x -19.5 and the existing road is kept.
        if(GameData.FirstPlay==1)
        {
            target.position = new Vector3(markPos + 0.5f, 0.85f, targetPos.z);

            //重置道路
            for (int i = 0; i < roadList.Count; i++)
            {
                roadList[i].DestroyRoad();
            }
            
            roadList.Clear();

            // FuHuo runs 0.1 seconds later, after the InitStage_Copy call below has already placed
            // the new base piece in this frame.
            StartCoroutine(PlayerFuhuo());

            //重置环境
            InitStage_Copy(GameData.levelMi[GameData.levelID]);
        }
        else
        {
            target.position = new Vector3(-19.5f, targetPos.y, targetPos.z);
            StartCoroutine(PlayerFuhuo());

        }

        // Runs last, so a task in progress banks the distance covered before death and is then
        // measured from markPos.
        RecordHistoryTaskDistance();
    }

    IEnumerator PlayerFuhuo()
    {
        yield return new WaitForSeconds(0.1f);
        target.GetComponent<MyPlayer>().FuHuo();
    }

    /// <summary>
    /// 原点复活
    /// </summary>
    public void OriginPointInit()
    {
        // Difficulty is now measured from the current position through the copy fields, while
        // enterPos and realLength stay as they were.
        enterPos_copy = fixedPos_copy;
        addDiffPos = 0;

        //检查复活点前是否存在空中连接道路
        for (int j = 0; j < roadList.Count; j++)
        {
            if (roadList[j].gameObject.transform.position.x + roadList[j].GetRoadLength() - 0.13f >= fixedPos)
            {
                if (roadList[j].gameObject.transform.position.x < fixedPos + 10)
                {
                    if (roadList[j].gameObject.transform.position.x + roadList[j].GetRoadLength() > fixedPos + 10)
                    {
                        roadList[j].SetAllAttach(true);
                    }
                    else
                    {
                        roadList[j].SetAllAttach(false);
                    }
                }
            }
        }
        // An origin piece at the current position is added to RoadMiddle so the next
        // InitStage_Copy clears it. FuHuo is called at once, without the delay FixedPointInit
        // uses.
        GameObject originRoad = Instantiate(Resources.Load("Prefabs/Road/RoadOrigin")) as GameObject;
        RoadMiddle.Add(originRoad);
        originRoad.transform.parent = roadRoot;
        originRoad.transform.position = new Vector3(fixedPos, 0, 3);
        target.position = new Vector3(fixedPos + 0.5f, targetPos.y, targetPos.z);

        target.GetComponent<MyPlayer>().FuHuo();
    }

    private void ClearTheRoadsAttachements()
    {
    }

    /// <summary>
    /// 刷新相关长度 
    /// </summary>
    void RefreshLenght()
    {
        
        fixedPos = (int)(target.position.x - xStart);
        fixedPos_copy = (int)(target.position.x - xStart);

        // Fires once per save: with the default MianFeiPiFu of 150 it triggers past distance 140.
        // Setting step400ShowShopRole to 1 blocks repeats and lets RefreshShopRole spawn on level
        // 0.
        if (fixedPos >= MianFeiPiFu - 10 && GameData.step400ShowShopRole == 0)
        {
            GameData.step400ShowShopRole = 1;
            Debug.Log("学生妹刷新出来了");
            StartCoroutine(ShowMianFeiPiFuTips());

            // If role 1 is already owned, the prompt coroutine still runs but no role is spawned
            // and initPos is not moved.
            if (GameData.pifu[1] == 1)
            {
                return;
            }

            ShopRole temp = getNoHasShopRole(1);

            // Role 1 is placed 5 units past MianFeiPiFu. Moving initPos to MianFeiPiFu makes the
            // next shop-role and prop intervals count from there.
            temp.transform.position = new Vector3(MianFeiPiFu + 5, 0.2f, 5);
            //reset initPos
            initPos = MianFeiPiFu;
            SaveData.save();
        }
    }

    IEnumerator ShowMianFeiPiFuTips()
    {
        int i = 0;
        // Polls once per frame. When fixedPos passes MianFeiPiFu - 2 it calls openWenzi(7), sets
        // pifu[1] to 1 so GetNoHasRole no longer offers role 1, saves, and sets i to 1, which ends
        // the loop.
        while (i == 0)
        {
            yield return 0;
            if (fixedPos > (MianFeiPiFu - 2) && i == 0)
            {
                GameHUDControl.Instance.openWenzi(7);
                isPopOutNewScene = true;
                GameData.SeeMianFeiPiFu = 1;
                GameData.pifu[1] = 1;
                SaveData.save();
                StartCoroutine(SetBoolisPopNewScene());
                i++;
                StopCoroutine(ShowMianFeiPiFuTips());
            }
        }
    }

    /// <summary>
    /// 重置玩家位置
    /// </summary>
    /// <param name="length"></param>
    public void InitTarget(float length)
    {
        // Changes only the player's x and calls FuHuo immediately; roads, counters and difficulty
        // are untouched.
        target.position = new Vector3(length, targetPos.y, targetPos.z);
        target.GetComponent<MyPlayer>().FuHuo();
    }


    /// <summary>
    /// 刷新道路
    /// </summary>
    void RefreshRoad()
    {
        // A piece is added while less than 10 units of road remain ahead of the player, at most
        // one per frame.
        if (roadLength - target.transform.position.x < 10)
        {
            Road road = CreatRoad(GameData.nandu[GameData.levelID]);
            roadList.Add(road);
            roadLength += road.GetRoadLength();
            roadLength_Copy = roadLength;

            // Shop roles are checked only here, so they can appear only on frames that build a
            // road piece.
            RefreshShopRole();

            //生成的如果是标记处，设置该道路无附加物
            if (road.gameObject.transform.position.x % BBJShuJu.GetFlagRate((int)roadLength) == 0)
            {
                // Reached when the piece's x is an exact multiple of BBJShuJu.GetFlagRate for the
                // current length. The float x must land exactly on that multiple for this to hold.
                road.CloseAttachState();
            }
            else if (roadList.Count > 2)
            {
                //连续两次生成平路，关闭平路的附加物
                int a = roadList.IndexOf(road);
                // a is the last index because road was just added, and Count > 2 guarantees a - 2
                // is at least 0.
                if (roadList[a - 2].GetAttachState() && roadList[a - 1].GetAttachState())
                {
                    road.CloseAttachState();
                }
            }


        }

        if (roadList.Count > 0)
        {
            // Only the oldest piece is checked, and at most one is removed per frame, once the
            // player is more than one GetFlagRate distance past its x.
            if (target.position.x - roadList[0].gameObject.transform.position.x
                > BBJShuJu.GetFlagRate((int)roadLength))
            {
                RemoveRoad(roadList[0]);
                roadList.RemoveAt(0);
            }
        }

        // Flags, task boards and tips are each capped at three live objects. When a fourth exists,
        // the oldest is destroyed, one per frame.
        if (qiziList.Count > 3)
        {
            qiziList[0].DestroySelf();
            qiziList.RemoveAt(0);
        }

        if (TaskList.Count > 3)
        {
            Destroy(TaskList[0].gameObject);
            TaskList.RemoveAt(0);
        }

        if (tipsList.Count > 3)
        {
            tipsList[0].DestroySelf();
            tipsList.RemoveAt(0);
        }
        // JiLuJuLi and CreatProp run every frame, even when no piece was built.
        JiLuJuLi();
        CreatProp();
    }

    /// <summary>
    /// 创建道路 BBJ_GL
    /// </summary>
    /// <param name="length">地图难度参数</param>
    /// <returns></returns>
    Road CreatRoad(int length)
    {
        //处理地图档次溢出
        if (length > 4)
        {
            // Clamps the column to 0 through 4, so SelectRoad(int) only sees those columns.
            length = 4;
        }
        else if (length < 0)
        {
            length = 0;
        }

        int roadIndex = 0;
        // road_index is 0 on the first piece or after a piece with index 4 or above. In that case
        // the unweighted SelectRoad() is used, which returns at most 3.
        if (road_index == 0)
        {
            roadIndex = SelectRoad();
            CreatFlag(roadIndex);

            // Each CreatFlag call that returns true places a flag and advances flag_i. The loop
            // redraws until the chosen length no longer reaches the next flag position; the
            // preceding call has already placed a flag if one was needed.
            while (CreatFlag(roadIndex))
            {
                roadIndex = SelectRoad();
            }


            GameObject road = Instantiate(roads[roadIndex]);
            road.transform.parent = roadRoot;
            // Each piece starts where the previous one ended; RefreshRoad then adds its length to
            // roadLength.
            road.transform.position = new Vector3(roadLength, roadInitPos.y, roadInitPos.z);
            kuandu += BBJShuJu.BBj_DaXiao[roadIndex];
            // In this branch roadIndex is at most 3, so road_index becomes at least 1 and the next
            // piece uses the weighted selection.
            if (roadIndex < 4)
            {
                road_index++;
            }
            else if (roadIndex >= 4)
            {
                road_index = 0;
            }
            Random1 = 0;
            roadIndex = 0;
            return road.GetComponent<Road>();
        }
        else
        {
            // Weighted branch: CreatFlag places at most one flag, and the piece is kept even if it
            // crosses. SelectRoad(int) itself replaces pieces above index 3 that would cross a
            // flag position.
            roadIndex = SelectRoad(length);
            CreatFlag(roadIndex);
            GameObject road = Instantiate(roads[roadIndex]);
            road.transform.parent = roadRoot;
            road.transform.position = new Vector3(roadLength, roadInitPos.y, roadInitPos.z);
            kuandu += BBJShuJu.BBj_DaXiao[roadIndex];
            if (roadIndex < 4)
            {
                road_index++;
            }
            else if (roadIndex >= 4)
            {
                road_index = 0;
            }
            Random1 = 0;
            roadIndex = 0;
            return road.GetComponent<Road>();

        }
    }

    void RemoveRoad(Road road)
    {
        road.DestroyRoad();
    }

    /// <summary>
    /// 概率选择道路
    /// </summary>
    /// <param name="index">道路难度索引</param>
    /// <returns></returns>
    public int SelectRoad(int index)
    {
        //通过概率获取相应的不同难度的道路索引
        float random = Random.value * 100;

        // Walks down column index of BBJShuJu.BBjShuJuGaiLV0, adding each probability to Random1
        // until the draw falls inside one. If the column held 40, 30, 20, 10 and random were 75,
        // the walk passes 40 and 70 and stops at 2, since 75 is not above 90.
        int initRoadIndex = 0;
        while (random > BBJShuJu.BBjShuJuGaiLV0[initRoadIndex, index] + Random1)
        {
            Random1 += BBJShuJu.BBjShuJuGaiLV0[initRoadIndex, index];
            initRoadIndex++;
        }
        float roadLengthTemp = 0;
        // Indices 0 to 3 map to lengths 1 to 4 and anything else counts as 1, the same mapping
        // CreatFlag uses.
        switch (initRoadIndex)
        {
            case 0:
                roadLengthTemp = 1;
                break;
            case 1:
                roadLengthTemp = 2;
                break;
            case 2:
                roadLengthTemp = 3;
                break;
            case 3:
                roadLengthTemp = 4;
                break;
            default:
                roadLengthTemp = 1;
                break;
        }
        //不能选择小道跨过标记
        if (roadLength < BBJShuJu.GetFlagRate((int)roadLength) + flag_i && roadLength +
            roadLengthTemp > BBJShuJu.GetFlagRate((int)roadLength) + flag_i

            && initRoadIndex > 3)
        {
            // A piece above index 3 that would start before the next flag position and end past it
            // is replaced by an unweighted pick.
            initRoadIndex = SelectRoad();
        }

        return initRoadIndex;
    }

    public int SelectRoad()
    {
        //通过概率获取相应的不同难度的道路索引
        float random = Random.value * 3;

        // Random.value lies in [0, 1] inclusive, so the result is 0, 1 or 2, or 3 only when the
        // draw is exactly 1.
        return (int)(random);
    }

    /// <summary>
    /// 刷新地图
    /// </summary>
    void RefreshMap()
    {
        // At most one block is added and one removed per frame.
        if (mapLength - target.position.x < addMapDis)
        {
            Map map = CreatMap();
            mapList.Add(map);
            mapLength += map.GetLength();
        }

        if (mapList.Count > 0)
        {
            if (target.position.x - mapList[0].gameObject.transform.position.x > removeMapDis)
            {
                RemoveMap(mapList[0]);
                mapList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// 创建地图
    /// </summary>
    /// <returns></returns>
    Map CreatMap()
    {
        // Random.Range with ints excludes maps.Length, so every prefab in maps can be chosen.
        GameObject map = Instantiate(maps[Random.Range(0, maps.Length)]);
        map.transform.parent = mapRoot;
        map.transform.position = new Vector3(mapLength, mapInitPos.y, mapInitPos.z);

        return map.GetComponent<Map>();
    }

    void RemoveMap(Map map)
    {
        map.DestroyMap();
    }

    /// <summary>
    /// 生成地图的起始标记的条件BBJ_GL
    /// </summary>
    /// <param name="random"></param>
    /// <returns></returns>
    public bool CreatFlag(int random)
    {
        //创建地图起跑点攻坚logo，积分公里数的位置
        float roadLengthTemp = 0;
        switch (random)
        {
            case 0:
                roadLengthTemp = 1;
                break;
            case 1:
                roadLengthTemp = 2;
                break;
            case 2:
                roadLengthTemp = 3;
                break;
            case 3:
                roadLengthTemp = 4;
                break;
            default:
                roadLengthTemp = 1;
                break;
        }
        // Example: with a GetFlagRate of 50, flag_i 0 and roadLength 48, index 3 gives length 4
        // and 52 > 50. A flag showing 50 is then placed at x 50 and flag_i becomes 50, which moves
        // the next position to 100 if the rate is unchanged.
        if (roadLength + roadLengthTemp > BBJShuJu.GetFlagRate((int)roadLength) + flag_i)
        {
            GameObject qiz = Instantiate(qizi, new Vector3(BBJShuJu.GetFlagRate((int)roadLength) + flag_i, 0, 4.19f), Quaternion.identity);
            qiz.transform.parent = flagRoot;
            qiz.GetComponent<FlagMarkCtro>().DisplayData(flag_i + BBJShuJu.GetFlagRate((int)roadLength));
            qiziList.Add(qiz.GetComponent<FlagMarkCtro>());

            flag_i += BBJShuJu.GetFlagRate((int)roadLength);
            return true;
        }

        return false;
    }

    #region 商店角色游戏中摆放背景
    void RefreshShopRole()
    {
        // Level 0 waits until step400ShowShopRole is set. A role is due when fixedPos - initPos
        // exceeds shopRoleRate * DisplayRole - 10; from initPos 0 that means over 140, then 290,
        // then 440, each placed 15 units ahead. DisplayRole advances even when nothing is spawned.
        if (GameData.levelID == 0)
        {
            Debug.Log("==============step400ShowShopRole============="+"进行生成角色"+ GameData.step400ShowShopRole);
            if (GameData.step400ShowShopRole > 0)
            {
                if (fixedPos - initPos > (shopRoleRate * DisplayRole - 10))
                {
                    CreatShopRole(new Vector3(fixedPos + 15, 0.2f, 5));                
                    DisplayRole++;

                }
            }
        }
        else
        {
            if (fixedPos - initPos > (shopRoleRate * DisplayRole - 10))
            {
                CreatShopRole(new Vector3(fixedPos + 15, 0.2f, 5));
                DisplayRole++;
            }
        }

        
       

    }

    GameObject CreatShopRole(Vector3 position)
    {
        // Returns null without spawning when GetNoHasRole finds no unowned role.
        int i = GetNoHasRole();
        if (i == -1)
        {
            return null;
        }

        ShopRole role = getNoHasShopRole(i);

        role.transform.position = position;
        return role.gameObject;
    }

    /// <summary>
    /// 根据id获取没有的角色 
    /// </summary>
    /// <param name="noHasRoleID"></param>
    /// <returns></returns>
    ShopRole getNoHasShopRole(int noHasRoleID)
    {
        // Each spawned role is kept in shopRoleList so RemoveShopRole can find it by id.
        ShopRole shopGirl = Instantiate(shopRole);
        shopGirl.SetRoleID(noHasRoleID);
        shopRoleList.Add(shopGirl);
        return shopGirl;
    }
    #endregion

    #region 任务板游戏中摆放背景
    void RefreshTaskBoard()
    {
        // Called every frame; each state handler places at most one board per frame once its
        // distance threshold is passed.
        switch (current_state_enum)
        {
            case TaskState.NoTask:
                NoTaskRefreshTask();
                break;
            case TaskState.FirstEnterGameRefreshTask:
                Run300MiRefreshTask();
                break;
            case TaskState.NormalRefeshTask:
                Normal100RefreshTask();
                break;
            case TaskState.Runnig:
                // While a task runs this repeats every frame. It keeps the current pick as
                // LastrenwuID for a later Defeat board, puts every spacing counter back to 1, and
                // clears HitFlag, so the Succeed and Defeat schedules wait for
                // SetStartNormal_EndNormalRefreshTask(true).
                LastrenwuID = renwuID;
                Reset();
                SetStartNormal_EndNormalRefreshTask(false);
                break;
            case TaskState.Succeed:
                if (HitFlag)
                {
                    Run300MiRefreshTaskchenggong(); 
                }


                break;
            case TaskState.Defeat:
                if (HitFlag)
                {
                    DefeatRefresh();
                }

                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 提交任务之后刷新
    /// </summary>
    void Run300MiRefreshTask()
    {
        // With TaskDisplay_int at 1, the first board appears once the player is over Mi300 - Mi10
        // (190) units past initPos_task. It is placed Mi10 ahead of the player, and the state then
        // moves to NormalRefeshTask.
        if (fixedPos - initPos_task > (Mi300* TaskDisplay_int - Mi10))
        {
            CreatTaskBoard(new Vector3(fixedPos + Mi10, 0.2f, 4.5f));
            TaskDisplay_int++;      
            SetTaskState(TaskState.NormalRefeshTask);
            TaskDisplay100_int =1;

        }
    }
    void Run300MiRefreshTaskchenggong()
    {
        // A new threshold from 150 to 199 is drawn every frame, so the board appears at some
        // distance over 140 and certainly once the distance is over 189. The state then becomes
        // NoTask and the base moves to the board's x.
        int randomMi = Random.Range(150, 200);
       
        if (fixedPos - initPos_task > (randomMi * TaskDisplayChenggong300_int - Mi10))
        {
            CreatTaskBoard(new Vector3(fixedPos + Mi10, 0.2f, 4.5f));
            TaskDisplayChenggong300_int++;           
            SetTaskState(TaskState.NoTask);
            Set_initPos(fixedPos + Mi10);
            TaskDisplay100_int = 1;
        }
    }

    /// <summary>
    /// 正常状态刷新
    /// </summary>
    void Normal100RefreshTask()
    {

        // Needs HitFlag as well as more than Mi100 - Mi10 (90) units past initPos_task for the
        // first board. Afterwards the state is NoTask and the base moves to the board's x.
        if (HitFlag&&fixedPos - initPos_task > (Mi100 * TaskDisplay100_int- Mi10))
        {

            Debug.Log("---------------Normal100RefreshTas");

            CreatTaskBoard(new Vector3(fixedPos +Mi10, 0.2f, 4.5f));
            TaskDisplay100_int++;
         
            SetTaskState(TaskState.NoTask);
            Set_initPos(fixedPos + Mi10);         
            

        }
    }
    /// <summary>
    /// 失败之后的刷新
    /// </summary>
    void DefeatRefresh()
    {

        // The first board comes at over 90 units, and only that board moves the base to its own x.
        // Because the counter is then 2, the next board comes over 190 units past the new base;
        // the state stays Defeat.
        if (fixedPos - initPos_task > (Mi100* TaskDisplayDefeat_int - Mi10))
        {
            Debug.Log("---------------Normal100RefreshTas");

            CreatTaskBoard(new Vector3(fixedPos + Mi10, 0.2f, 4.5f));
            TaskDisplayDefeat_int++;
            if (TaskDisplayDefeat_int == 2)
            {
                Set_initPos(fixedPos + Mi10);
            }

        }
    }

    void NoTaskRefreshTask()
    {
        // Places boards at over 90, 190, 290 units past initPos_task without changing state or
        // base.
        if (fixedPos - initPos_task > (Mi100 * TaskDisplayNoTask_int - Mi10))
        {
            Debug.Log("---------------NoTaskRefreshTask");
            CreatTaskBoard(new Vector3(fixedPos + Mi10, 0.2f, 4.5f));
            TaskDisplayNoTask_int++;
           
        }
    }


    void SetTaskState(TaskState state)
    {
        current_state_enum = state;
    }
     void Reset()
    {
         TaskDisplay_int = 1;
         TaskDisplay100_int = 1;
         TaskDisplay100_int = 1;
         TaskDisplayChenggong300_int = 1;
         TaskDisplayNoTask_int = 1;
         TaskDisplayDefeat_int = 1;

        PengdaoQiziSetYiCi = 0;
    }
    /// <summary>
    /// 设置下一次生成的距离
    /// </summary>
    /// <param name="newinitPos"></param>
    public void Set_initPos(int newinitPos)
    {
        initPos_task = newinitPos;
    }
    /// <summary>
    /// 触发任务看板刷新
    /// </summary>
    /// <param name="y_n">是不是代表开始和结束的一次，是 true 不是 false</param>
    public void SetStartNormal_EndNormalRefreshTask(bool y_n)
    {
        HitFlag = y_n;
    }

    public static TaskState GetCurrentTaskState()
    {
        return current_state_enum;
    }


    void CreatTaskBoard(Vector3 position)
    {

        // Boards are parented to TaskBoardRoot with the prefab's own rotation, and kept in
        // TaskList for the three-board cap.
        GameObject task = Instantiate(TaskBoard, position, TaskBoard.transform.rotation, TaskBoardRoot);
        Debug.Log("生成任务板子");
        TaskList.Add(task);


        // Outside Defeat a task id is picked: the first entry of randomRenwuID1 whose matching
        // wancheng value is below 1, else the same search in randomRenwuID2, then randomRenwuID3.
        // If all are done, a random id from randomRenwuID3 is used.
        if (current_state_enum != TaskState.Defeat)
        {
            int sucess = -1;
            for (int i = 0; i < GameData.randomRenwuID1.Length; i++)
            {
                if (GameData.randomRenwuID1wancheng[i] < 1)
                {
                    renwuID = GameData.randomRenwuID1[i];
                    sucess = 0;
                    break;
                }
            }
            if (sucess < 0)
            {
                for (int i = 0; i < GameData.randomRenwuID2.Length; i++)
                {
                    if (GameData.randomRenwuID2wancheng[i] < 1)
                    {
                        renwuID = GameData.randomRenwuID2[i];
                        sucess = 1;
                        break;
                    }
                }
            }
            if (sucess < 0)
            {
                for (int i = 0; i < GameData.randomRenwuID3.Length; i++)
                {
                    if (GameData.randomRenwuID3wancheng[i] < 1)
                    {
                        renwuID = GameData.randomRenwuID3[i];
                        sucess = 1;
                        break;
                    }
                }
            }
            if (sucess < 0)
            {
                renwuID = GameData.randomRenwuID3[Random.Range(0, GameData.randomRenwuID3.Length)];
            }
        }


        // The state is read before the calling handler changes it. FirstEnterGameRefreshTask and
        // Succeed show the fresh pick and make it CurrentRenWuID, NormalRefeshTask and NoTask
        // repeat CurrentRenWuID, and Defeat repeats LastrenwuID.
        if (current_state_enum == TaskState.FirstEnterGameRefreshTask)
        {
            CurrentRenWuID = renwuID;
            task.GetComponent<TaskIndex>().DisplayTask(CurrentRenWuID);
        }

        if (current_state_enum == TaskState.NormalRefeshTask)
        {
            task.GetComponent<TaskIndex>().DisplayTask(CurrentRenWuID);
        }
        if (current_state_enum == TaskState.NoTask)
        {
            task.GetComponent<TaskIndex>().DisplayTask(CurrentRenWuID);
        }

        if (current_state_enum == TaskState.Succeed)
        {
            task.GetComponent<TaskIndex>().DisplayTask(renwuID);
            CurrentRenWuID = renwuID;                 
        }

        if (current_state_enum == TaskState.Defeat)
        {
            Debug.Log("LastrenwuID-------------------------------------------------------------" + LastrenwuID);
            task.GetComponent<TaskIndex>().DisplayTask(LastrenwuID);
        }

    }


    /// <summary>
    /// 商店随机角色ID
    /// </summary>
    /// <returns></returns>
    int GetNoHasRole()
    {
        // Candidates are every index of GameData.pifu that is still 0. One is picked uniformly, or
        // -1 is returned when there are none.
        List<int> temp = new List<int>();
        for (int i = 0; i < GameData.pifu.Length; i++)
        {
            if (GameData.pifu[i] == 0)
            {
                temp.Add(i);
            }
        }
        if (temp.Count == 0)
        {
            return -1;
        }
        else
        {
            return temp[Random.Range(0, temp.Count)];
        }

    }

    /// <summary>
    /// 商店移除角色
    /// </summary>
    /// <param name="heroID"></param>
    public void RemoveShopRole(int heroID)
    {
        for (int i = 0; i < shopRoleList.Count; i++)
        {
            ShopRole role = shopRoleList[i];

            // Only active roles with the matching id are affected. Each is hidden rather than
            // destroyed, after an effect is spawned at its spot and set to be destroyed 2 seconds
            // later. i-- keeps the loop from skipping the entry that shifts into the removed slot.
            if (role != null && role.gameObject.active && role.GetRoleID() == heroID)
            {
                MyPlayer.myPlayer.CreatFuHuo_Tx();
                GameObject tex = Instantiate(TaskBoard_TX);
                Debug.Log("让人物消失");
                tex.transform.position = role.transform.position;
                Destroy(tex, 2);
                role.gameObject.SetActive(false);
                shopRoleList.RemoveAt(i);
                i--;
            }
        }
    }

    #endregion

    #region 


    void CreatProp()
    {
        // Shares initPos with the shop roles: from initPos 0, props come at over 90, 190, 290
        // units, each 20 ahead of the player and 2 units up.
        if (fixedPos - initPos > 100 * propCount - 10)
        {
            Instantiate(prop, new Vector3(fixedPos + 20, 2, 3.5f), Quaternion.identity);

            propCount++;
        }

    }


    /// <summary>
    /// 射线检测点击的商店角色
    /// </summary>
    public bool Update_Mouse()
    {
        bool re = false;
        // Only a left-button press while the player is alive counts, and the ray from gameCam
        // reaches 1000 units.
        if (Input.GetMouseButtonDown(0))
        {

            if (MyPlayer.myPlayer.is_death == false)
            {
                Ray ray = CameraControl.Instance.gameCam.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] hitInfo = Physics.RaycastAll(ray, 1000);
                // RaycastAll returns hits in no guaranteed order, so with overlapping colliders
                // the first matching entry in the array is the one handled.
                for (int i = 0; i < hitInfo.Length; i++)
                {
                    print(hitInfo[i].transform.name);
                    print(hitInfo[i].transform.tag);
                    // ShopRole-tagged colliders carry the ShopRole component themselves, while
                    // freerole-tagged ones read it from their parent. A tagged hit without the
                    // component is passed over and the search continues.
                    if (hitInfo[i].transform.tag == "ShopRole")
                    {

                        ShopRole girl = hitInfo[i].transform.gameObject.GetComponent<ShopRole>();

                        if (girl != null)
                        {
                            GameHUDControl.Instance.heroID = girl.GetRoleID();
                            Debug.Log("点击英雄----------------------------" + "GameHUDControl.Instance.heroID" + "======" + GameHUDControl.Instance.heroID);
                            if (GameHUDControl.Instance.heroID == 1)
                            {
                                GameHUDControl.Instance.openHeroJiesuo(girl.GetRoleID());
                            }
                            GameHUDControl.Instance.buyHero();
                            re = true;

                            break;
                        }
                    }

                    if (hitInfo[i].transform.tag == "freerole")
                    {
                        Debug.Log("点击的角色" + hitInfo[i].transform.tag);
                        ShopRole girl = hitInfo[i].transform.parent.gameObject.GetComponent<ShopRole>();

                        if (girl != null)
                        {
                            GameHUDControl.Instance.heroID = girl.GetRoleID();
                            Debug.Log("点击英雄----------------------------" + "GameHUDControl.Instance.heroID" + "======" + GameHUDControl.Instance.heroID);
                            if (GameHUDControl.Instance.heroID == 1)
                            {
                                GameHUDControl.Instance.openHeroJiesuo(girl.GetRoleID());
                            }
                            GameHUDControl.Instance.buyHero();
                            re = true;

                            break;
                        }


                    }
                }
            }

        }

        return re;
    }

    /// <summary>
    /// 射线检测鼠标所指物体
    /// </summary>
    public bool UpDate_Ray()
    {
        bool re = false;
        if (Input.GetMouseButtonDown(0))
        {
            if (MyPlayer.myPlayer.is_death == false)
            {
                Ray ray = CameraControl.Instance.gameCam.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] hitInfo = Physics.RaycastAll(ray, 1000);
                for (int i = 0; i < hitInfo.Length; i++)
                {
                    // The first Task-tagged hit starts that task. Its index and UI coordinates go
                    // to the HUD, the board drops to y -10, the player's x becomes TaskEnterPos,
                    // and the state becomes Runnig.
                    if (hitInfo[i].transform.tag == "Task")
                    {

                        Vector3 transform_pos = hitInfo[i].transform.position;
                        current_taskIndex = hitInfo[i].transform.GetComponent<TaskIndex>().GetThisTaskBoardIndex();

                        Debug.Log(hitInfo[i].transform.name);
                        hitInfo[i].transform.GetComponent<TaskIndex>().CreatXiaoShiTeXiao();
                        // WorldToUIPoint1 is called once per coordinate, and the y it returns is
                        // always -400.
                        GameHUDControl.Instance.openRenwu(current_taskIndex, (int)WorldToUIPoint1(GameHUDControl.Instance.GetComponent<Canvas>(), transform_pos).x, (int)
                            WorldToUIPoint1(GameHUDControl.Instance.GetComponent<Canvas>(), transform_pos).y);

                        // Moved below the track instead of destroyed, so it stays in TaskList
                        // until the three-board cap removes it.
                        hitInfo[i].transform.position = new Vector3(hitInfo[i].transform.position.x, -10, hitInfo[i].transform.position.z);
                        TaskEnterPos = (int)MyPlayer.myPlayer.transform.position.x;
                        current_state_enum = TaskState.Runnig;
                        re = true;
                        break;
                    }





                }


            }
        }
        return re;


    }


    /// <summary>
    /// 世界坐标转画布坐标
    /// </summary>
    /// <param name="canvas"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 WorldToUIPoint(Canvas canvas, Vector3 pos)
    {
        Debug.Log("点击的世界坐标：" + pos);

        // Projects through gameCam, then converts back with canvas.worldCamera using z 0, which is
        // zero distance from that camera.
        Vector3 world = new Vector3(CameraControl.Instance.gameCam.WorldToScreenPoint(pos).x,
            CameraControl.Instance.gameCam.WorldToScreenPoint(pos).y, 0);
        Vector3 screen = canvas.worldCamera.ScreenToWorldPoint(world);
        Debug.Log("转换为的屏幕坐标：" + screen);
        return screen;
    }
    public static Vector2 WorldToUIPoint1(Canvas canvas, Vector3 pos)
    {
        Debug.Log("点击的世界坐标：" + pos);

        // The point is projected with its z replaced by 0, so only its x and y matter.
        pos = new Vector3(pos.x, pos.y, 0);
        Vector2 widgetScreenPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, CameraControl.Instance.gameCam.WorldToScreenPoint(pos), canvas.worldCamera, out widgetScreenPos);
        // The local x is shifted 200 units right and y is replaced by a fixed -400, so a local
        // point of (-150, 37) becomes (50, -400).
        widgetScreenPos = new Vector2(widgetScreenPos.x + 200, -400);



        Debug.Log("转换为的屏幕坐标：" + widgetScreenPos);

        return widgetScreenPos;
    }
    public Vector3 WorldToScreen(Vector3 pos)
    {

        // Uses Camera.main rather than the gameCam used by the other conversions.
        pos = Camera.main.WorldToScreenPoint(pos);

        return pos;
    }
    int JiLuJuLi()
    {
        Mi = (int)MyPlayer.myPlayer.transform.position.x;
        return Mi;



    }


    #endregion

    /// <summary>
    /// 刷新游戏难度 BBJ_XM
    /// </summary>
    void RefreshGameDifficulty()
    {
        realLength = fixedPos - enterPos;
        realLength_copy = fixedPos_copy - enterPos_copy;
        // One step per 20 units past addDiffPos, with strictly greater. After a reset at
        // enterPos_copy 100, steps fire at x 121, 141 and 161. At most one step fires per frame,
        // so a bigger jump is caught up over several frames.
        if (realLength_copy - addDiffPos > 20)
        {
            IncreaseDifficutyTimes++;
            BBJShuJu.IncreaseDifficultyIndex();
            //根据关卡数增加速度
            if (!isPopOutNewScene && HasTaskInfo==TaskInfoState.NoDisPlay)
            {

                CreatSpeedUpTips();

                isPopOutTips = true;
            }

            // On every third step, for nandu at most 4, a road tip may show.
            // IncreaseDifficutyTimes is cleared only in this branch, so above 4 it keeps counting.
            if (IncreaseDifficutyTimes > 2 && GameData.nandu[GameData.levelID] <= 4)
            {
                if (!isPopOutNewScene && HasTaskInfo == TaskInfoState.NoDisPlay)
                {

                    CreatTip();

                    isPopOutTips = true;
                }

                IncreaseDifficutyTimes = 0;
            }

            addDiffPos += 20;
        }
    }


    /// <summary>
    /// 显示不规则路径提示
    /// </summary>
    void CreatTip()
    {

        // Random.Range with ints excludes the upper bound, so each of the three ids in TipsArray
        // can come up.
        GameHUDControl.Instance.openWenzi1(TipsArray[Random.Range(0, TipsArray.Length)]);
    }
    /// <summary>
    /// 显示加速度提示信息
    /// </summary>
    void CreatSpeedUpTips()
    {
        // No tip once X_Aix_Speed has reached BBJShuJu.MaxSpeed. Otherwise tip 1 shows only for
        // nandu 5 through 9, a range in which RefreshGameDifficulty never calls CreatTip.
        if (MyPlayer.myPlayer.X_Aix_Speed >= BBJShuJu.MaxSpeed)
        {
            return;
        }
        if (GameData.nandu[GameData.levelID] > 4 && GameData.nandu[GameData.levelID] < 10)
        {
            GameHUDControl.Instance.openWenzi1(1);
        }

    }






    void UnLockNewScene()
    {
        // Skipped on levelID 2. The unlock triggers when either the player's current x or the
        // saved distance reaches this level's UnLockLimits entry.
        if (GameData.levelID != 2)
        {
            if (MyPlayer.myPlayer.transform.position.x >= GameData.UnLockLimits[GameData.levelID]
                || GameData.levelMi[GameData.levelID] >= GameData.UnLockLimits[GameData.levelID])
            {

                // Until one of the four HUD panels is open, nothing is recorded and this block
                // repeats every frame. CreatUnlockTips does nothing after its first run, but each
                // frame raises isPopOutNewScene again and starts another 3-second reset coroutine.
                if (GameData.HasPopUpNextLevelWindow[GameData.levelID] == 0)
                {
                    CreatUnlockTips();
                    isPopOutNewScene = true;
                    StartCoroutine(SetBoolisPopNewScene());
                    if (GameHUDControl.Instance != null)
                    {
                        if (GameHUDControl.Instance.shibaiPlane.activeSelf            //输出失败界面
                            || GameHUDControl.Instance.fuhuoPlane.activeSelf//输出复活界面
                            || GameHUDControl.Instance.pojiluPlane.activeSelf            //输出破记录界面
                            || GameHUDControl.Instance.zaixianjiangliPlane.activeSelf)
                        {

                            // Unlocks levelID + 1 and records the popup so this level never shows
                            // it again, then saves at once.
                            GameHUDControl.Instance.openLevelJiesuo();
                            GameData.HasPopUpNextLevelWindow[GameData.levelID] = 1;
                            GameData.UnLockNewScene[GameData.levelID + 1] = 1;
                            SaveData.save();

                        }

                    }
                }



            }
        }

    }


    void CreatUnlockTips()
    {

        // HaveCreatUnlockTips limits openWenzi(4) to once per level and is saved before it opens.
        if (GameData.HaveCreatUnlockTips[GameData.levelID] == 0)
        {
            GameData.HaveCreatUnlockTips[GameData.levelID] = 1;
            SaveData.save();
            //创建解锁新关卡窗口  
            GameHUDControl.Instance.openWenzi(4);
        }



    }



   void SendTask()
    {
    }
    IEnumerator SetBoolisPopNewScene()
    {
        yield return new WaitForSeconds(3f);
        isPopOutNewScene = false;

    }

    IEnumerator SetIsPopOutTips()
    {

        yield return new WaitForSeconds(3f);
        isPopOutTips = false;

    }

    void RefreshCurrentTaskInfo()
    {       
        // Each frame of a running task, this reads the task's row from
        // GameData.Instance.renwuObj.dataArray at the HUD's renwuID and updates the three HUD
        // numbers by Renwutype. Any other type changes nothing.
        if (current_state_enum==TaskState.Runnig)
        {
            switch (GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Renwutype)
            {
                case 0:
                    // Type 0 tracks distance only: remaining is Mi - (fixedPos - TaskEnterPos).
                    // With Mi 50 and TaskEnterPos 100 it shows 0 at x 150 and succeeds at 151,
                    // when it turns negative.
                    GameHUDControl.Instance.setMiNum(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Mi - fixedPos + TaskEnterPos, 0, 0);
                  
                    // Death sets Defeat, but the success check below runs in the same frame and
                    // leaves the state at Succeed if the distance is also done.
                    if (MyPlayer.myPlayer.is_death)
                    {
                        current_state_enum = TaskState.Defeat;
                        GameHUDControl.Instance.openRenwushibai();
                        ChangeTaskInfoStateToDisplay();
                    }    

                    if(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Mi - fixedPos + TaskEnterPos<0)
                    {
                        GameHUDControl.Instance.setMiNum(0, 0, 0);
                        current_state_enum = TaskState.Succeed;
                        GameHUDControl.Instance.openChenggong();
                        ChangeTaskInfoStateToDisplay();
                    }
                   
                    break;
                case 1:
                    // Type 1: Miao_mi[1] is the distance and Miao_mi[0] the seconds, and the
                    // remaining distance also subtracts TotalWeiYi. CountTime is called once per
                    // frame here, so Timer_fl advances once per frame.
                    GameHUDControl.Instance.setMiNum(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[1] - fixedPos + TaskEnterPos - TotalWeiYi, GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[0] - CountTime(), 0);

                    // Success needs whole seconds left above 0 and distance below 0; failure needs
                    // time below 0 with distance above 0. A distance of exactly 0 matches neither,
                    // and death alone does not end this type.
                    if ((GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[0] - (int)Timer_fl > 0)
                        && GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[1] - fixedPos + TaskEnterPos - TotalWeiYi < 0)
                    {
                        GameHUDControl.Instance.setMiNum(0, GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[0] - (int)Timer_fl, 0);
                                           
                            current_state_enum = TaskState.Succeed;                          
                            GameHUDControl.Instance.openChenggong();
                        ChangeTaskInfoStateToDisplay();




                    }
                    else if ((GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[0] - Timer_fl < 0)
                        && (GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[1] - fixedPos + TaskEnterPos - TotalWeiYi > 0))
                    {
                        GameHUDControl.Instance.setMiNum(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Miao_mi[1] - fixedPos + TaskEnterPos - TotalWeiYi, 0 , 0);
                                          
                            current_state_enum = TaskState.Defeat;
                            GameHUDControl.Instance.openRenwushibai();
                      ChangeTaskInfoStateToDisplay();
                    }
                   

                    break;
                case 2:

                    // Type 2: Tiao_mi[1] is the distance and Tiao_mi[0] the allowed count,
                    // measured against MyPlayer.GetBuShu. Using up the count with distance left
                    // fails; passing the distance without going over the count succeeds.
                    GameHUDControl.Instance.setMiNum(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[1] - fixedPos + TaskEnterPos- TotalWeiYi, 0, GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[0] - MyPlayer.myPlayer.GetBuShu());
                    if ((GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[1] - fixedPos + TaskEnterPos - TotalWeiYi > 0)
                        &&(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[0] - MyPlayer.myPlayer.GetBuShu() <=0))
                    {

                        current_state_enum = TaskState.Defeat;
                      
                        GameHUDControl.Instance.openRenwushibai();
                        ChangeTaskInfoStateToDisplay();
                        GameHUDControl.Instance.setMiNum(GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[1] - fixedPos + TaskEnterPos- TotalWeiYi, 0, 0);
                    }
                    else if ((GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[1] - fixedPos + TaskEnterPos - TotalWeiYi < 0) 
                        && (GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[0] - MyPlayer.myPlayer.GetBuShu() >= 0))
                    {
                        current_state_enum = TaskState.Succeed;

                        GameHUDControl.Instance.openChenggong();
                        ChangeTaskInfoStateToDisplay();
                        GameHUDControl.Instance.setMiNum(0, 0, GameData.Instance.renwuObj.dataArray[GameHUDControl.Instance.renwuID].Tiao_mi[0] - MyPlayer.myPlayer.GetBuShu());

                    }


                    break;
              
               
                default:
                    
                    break;
            }
        }
        else
        {
            // Outside a running task, the banked distance, the player's count (through SetBushu)
            // and the timer are cleared every frame, so each task starts from zero.
            TotalWeiYi = 0;//在没有准备开始任务的时候使其为0；
            MyPlayer.myPlayer.SetBushu();
            Timer_fl = 0;
        }
    }

    void RecordHistoryTaskDistance()   
    {
        // If the player died during a task, the distance covered since TaskEnterPos is banked in
        // TotalWeiYi before TaskEnterPos moves to markPos. Example: a task started at 200, the
        // player died at 240 and the mark is 220. TotalWeiYi gains 40, so at x 250 a 100-unit type
        // 1 task has 100 - 30 - 40 = 30 left.
        if(MyPlayer.myPlayer.is_death)
        {
            
            if ( current_state_enum == TaskState.Runnig)
            {              
                TotalWeiYi += (fixedPos-TaskEnterPos);
            }
        }

      
        TaskEnterPos = markPos;
    }

    int CountTime()
    {
        Timer_fl +=  Time.deltaTime;

        return (int)Timer_fl;
    }

    void ChangeTaskInfoStateToDisplay()
    {
        // Each call starts its own 2-second coroutine, so the state returns to NoDisPlay 2 seconds
        // after the earliest pending call.
        HasTaskInfo = TaskInfoState.DisPlay;
        StartCoroutine(RecoverTaskInfoState());
    }
    IEnumerator RecoverTaskInfoState()
    {
        yield return new WaitForSeconds(2);
        
        HasTaskInfo = TaskInfoState.NoDisPlay;
    }
}
