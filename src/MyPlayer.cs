/*
 * Drives the player character in Unity. Each Update reads the animator state and ground flag, then
 * runs FSM for vertical motion, jump and fly timing and sideways drift. After that it runs the
 * delayed dead-collider pulse, the camera-distance input gate, best-record saving and tutorial
 * tips. BBJFly (press) and BBJDown (release) set downPointer_bool and isGravity, which
 * BBJact_MoveGravity reads every frame. Trigger contacts are routed by tag to handlers that mostly
 * end in setDead; FuHuo revives the player, and ChangeGangFuHuo sets CurrentGangFuHuo back to
 * ZhunBeiHaole after 0.5 s, the only state in which trigger hazards, jump input and sideways
 * motion act.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MyPlayer : MyRole
{

    /// <summary>
    /// Initial upward speed of a jump in units per second. BBJJumpAndFly lowers it every frame and
    /// OnTheGroud restores it from inner_speed.
    /// </summary>
    [HeaderAttribute("跳跃速度")]
    [Range(0, 100)]
    public float speed;

    [HeaderAttribute("小鸡飞行时间")]
    [Range(0, 10)]
    public float Fly_Time;

    /// <summary>
    /// Copied into speed_x each living frame and used as the sideways speed in units per second
    /// while airborne.
    /// </summary>
    [HeaderAttribute("横向飞行速度")]
    [Range(0, 100)]
    public float X_Aix_Speed;

    /// <summary>
    /// Subtracted per second both from the fall velocity v3_gravity.y and from the jump speed, so
    /// one value sets how fast a climb ends and how fast a fall speeds up.
    /// </summary>
    [HeaderAttribute("BBJ重力")]
    [Range(0, 100)]
    public float BBJGravity;

    /// <summary>
    /// Set to GangGangFuHuo by setDead and to ZhunBeiHaole by ChangeGangFuHuo; while it is not
    /// ZhunBeiHaole, trigger hazards, BBJFly and sideways drift are ignored.
    /// </summary>
    public GangFuHuo CurrentGangFuHuo;

    /// <summary>
    /// Assigned in Init to the live instance so other code and OpenNewSceneTips can reach it
    /// statically.
    /// </summary>
    public static MyPlayer myPlayer;

    /// <summary>
    /// One child per skin, indexed by skin id; SetSkin shows only the matching one and takes its
    /// Animator.
    /// </summary>
    public GameObject[] heros;
    public GameObject eff_chengTu;
    public GameObject paditx;
    public GameObject FangunTX;
    /// <summary>
    /// Shown for 0.1 s, 0.5 s after a death, by the ActiveDeadCollider coroutines.
    /// </summary>
    public GameObject PlayerDeadCollider;
    public GameObject Fuhuo_TX;
    public GameObject ShiXiangJiZhong;
    public GameObject PenhuoJiguan_Tx;
    public GameObject DiCi_Tx;
    public GameObject GunShi_Tx;

    public RoleInfo roleInfo;

    /// <summary>
    /// ScopePlayerCamera compares its x position with the player's to decide whether input is
    /// accepted.
    /// </summary>
    public Transform BBJCamera;

    private CharacterController characterController;

    private Animator animator;

    private AnimatorStateInfo currentState;

    private GUIContent info;

    private int skinID;

    private int x;

    /// <summary>
    /// Jump count, incremented by each accepted BBJFly and cleared by SetBushu.
    /// </summary>
    private int bushu_int;

    /// <summary>
    /// Seconds the press has been held; above 0.3 it turns on the fly animation. Reset by BBJDown.
    /// </summary>
    private float timer;

    /// <summary>
    /// Snapshot of speed taken in Start before any jump has lowered it.
    /// </summary>
    private float inner_speed;

    private float speed_x;

    /// <summary>
    /// Seconds spent hovering after the climb has stopped; compared with the hero's Feixingshijian.
    /// </summary>
    private float countflytime;

    private float count_changeidle_time;

    private float change_to_idle;

    /// <summary>
    /// Vertical fall velocity; only its y component is used.
    /// </summary>
    private Vector3 v3_gravity = Vector3.zero;

    private bool downPointer_bool;

    /// <summary>
    /// Returned by getCan_down_mouse and required to be true by BBJFly.
    /// </summary>
    private bool down_mouse_work = true;

    public bool is_death;

    /// <summary>
    /// Stays false until the first grounding; until then gravity is forced on so the character
    /// drops onto the ground at start.
    /// </summary>
    private bool startPlay;

    /// <summary>
    /// Set while jumping and consumed on landing, so the landing dust and sound appear once per
    /// jump.
    /// </summary>
    private bool isShowEff_ChenTu;

    /// <summary>
    /// Set by setDeadForCollHitBox so it runs once per death; it also makes CallGameOver skip its
    /// revive and game-over steps. FuHuo clears it.
    /// </summary>
    private bool isDeadForCollHitBox;

    /// <summary>
    /// Makes the dead-collider pulse start only once per death.
    /// </summary>
    private bool isDeadShowCollHitBox;

    private bool jump;

    private bool fly;

    private bool isGravity;

    /// <summary>
    /// Set by a spring contact so gravity is not applied while the tween lifts the player;
    /// ChangeGangFuHuo clears it.
    /// </summary>
    private bool Tanhuang;

    /// <summary>
    /// SetSkin runs first because it assigns the animator that Update reads on every frame.
    /// </summary>
    private void Init()
    {
        SetSkin(GameData.heroID);
        characterController = GetComponent<CharacterController>();

        myPlayer = this;
        roleInfo = new RoleInfo();
    }

    /// <summary>
    /// inner_speed must be captured before any jump lowers speed. ChangeGangFuHuo keeps hazards and
    /// input off for the first 0.5 s.
    /// </summary>
    void Start()
    {
        Init();
        inner_speed = speed;
        is_death = false;
        StartCoroutine(ChangeGangFuHuo());
    }


    void Update()
    {
        currentState = animator.GetCurrentAnimatorStateInfo(0);
        if (!characterController.isGrounded)
        {
            down_mouse_work = false;
        }
        if (characterController.isGrounded)
        {
            down_mouse_work = true;
        }
        // Motion and state run first, so the death, camera and record checks below see this
        // frame's results.
        FSM();
        ActiveDeadCollider();
        // Runs after the grounded checks above, so its camera-distance result is the value BBJFly
        // sees.
        ScopePlayerCamera();
        RecordBestRecord();
        DisplayTutorialTips();
    }

    public override void FSM()
    {
        BBJact_MoveGravity();
        animator.SetBool("jump", jump);
        animator.SetBool("fly", fly);
    }

    /// <summary>
    /// Clearing downPointer_bool stops any climb. The GangGangFuHuo state stops further trigger
    /// hazards until ChangeGangFuHuo runs. CallGameOver decides between revive and game over after
    /// the delay.
    /// </summary>
    public void setDead()
    {
        is_death = true;
        StartCoroutine(CallGameOver(1.5f));
        CurrentGangFuHuo = GangFuHuo.GangGangFuHuo;
        downPointer_bool = false;
    }

    /// <summary>
    /// Example with three heros: skin 2 shows heros[2], hides 0 and 1 and takes heros[2]'s
    /// Animator. An id outside the array hides all of them and leaves animator unchanged.
    /// </summary>
    public void SetSkin(int skin)
    {

        for (int i = 0; i < heros.Length; i++)
        {
            if (skin == i)
            {
                heros[i].SetActive(true);
                animator = heros[i].transform.GetComponent<Animator>();
            }
            else
            {
                heros[i].SetActive(false);
            }
        }

        skinID = skin;
    }

    private void BBJact_MoveGravity()
    {
        // When falling or dead, velocity grows downward on each airborne frame. The spring case
        // skips this so the DOMove tween up to y = 20 is not opposed.
        if (isGravity || is_death)
        {
            if (!Tanhuang)
            {
                if (!characterController.isGrounded)
                {
                    v3_gravity.y -= BBJGravity * Time.deltaTime;
                    characterController.Move(v3_gravity * Time.deltaTime);
                }
            }
        }

        if (!is_death)
        {
            speed_x = X_Aix_Speed;
            ChangeIdle();

            // Example: holding at 60 fps, timer passes 0.3 after about 19 frames, and the fly
            // animation starts.
            if (timer > 0.3f)
            {
                fly = true;
            }

            if (isGravity)//坠落
            {
                v3_gravity.y -= BBJGravity * Time.deltaTime;
                characterController.Move(v3_gravity * Time.deltaTime);
            }

            // Forces gravity on until the first landing sets startPlay; from then on, isGravity is
            // driven only by input and landing.
            if (!startPlay)
            {
                isGravity = true;

                if (characterController.isGrounded)
                {
                    startPlay = true;
                }
            }

            if (downPointer_bool)//起飞
            {
                timer += Time.deltaTime;
                BBJJumpAndFly();
            }

            // Landing clears jump, fly, fall velocity and hover time, and restores speed.
            if (characterController.isGrounded)
            {
                OnTheGroud();
                if (isShowEff_ChenTu)
                {
                    isShowEff_ChenTu = false;
                    GameObject temp = Instantiate(eff_chengTu, new Vector3(transform.position.x, 0.2f, transform.position.z), Quaternion.identity);
                    Destroy(temp, 1f);
                    Music.Instance().playSound("Audio_DownGround");
                }
            }

            // Drift along x happens only in the air and only after the first landing in the ready
            // state, so the player never slides while standing.
            if (!characterController.isGrounded && startPlay && CurrentGangFuHuo == GangFuHuo.ZhunBeiHaole)//跳起并飞行
            {
                BBJSimpleMoveAlongXAix();
            }
        }
    }

    /// <summary>
    /// Accepts a jump only when the player is grounded, alive, within camera range and ready. It
    /// resets the idle timer, forces the idle animation and counts the jump.
    /// </summary>
    public void BBJFly()
    {
        if (characterController.isGrounded && (!is_death) && down_mouse_work && CurrentGangFuHuo == GangFuHuo.ZhunBeiHaole)
        {
            jump = true;
            Music.Instance().playSound("Audio_Jump");
            downPointer_bool = true;
            count_changeidle_time = 0f;
            animator.SetBool("changetoxiuxian", false);
            animator.SetBool("idle", true);
            CountBushu();
        }
    }

    private void OnTheGroud()
    {
        jump = false;
        fly = false;
        v3_gravity.y = 0;
        isGravity = false;
        speed = inner_speed;
        countflytime = 0;
    }

    /// <summary>
    /// Release starts the fall and resets the hold timer. fly is cleared even while dead.
    /// </summary>
    public void BBJDown()
    {
        if (!is_death)
        {
            downPointer_bool = false;
            isGravity = true;
            timer = 0;
        }
        fly = false;
    }

    public void BBJSimpleMoveAlongXAix()
    {
        characterController.Move(speed_x * Vector3.right * Time.deltaTime);
    }

    /// <summary>
    /// Example with speed 10 and BBJGravity 20: speed reaches 0 after 0.5 s, after a climb of about
    /// 2.5 units. The player then hovers with zero vertical velocity until countflytime exceeds the
    /// hero's Feixingshijian, and then falls.
    /// </summary>
    private void BBJJumpAndFly()
    {
        isShowEff_ChenTu = true;
        speed -= BBJGravity * Time.deltaTime;

        if (speed > 0)
        {
            characterController.Move(speed * Vector3.up * Time.deltaTime);
        }
        else if (speed <= 0)
        {
            CountBBJFlyTime();

            v3_gravity.y = 0;

            if (countflytime > GameData.Instance.heroObj.dataArray[GameData.heroID].Feixingshijian)
            {
                isGravity = true;
                downPointer_bool = false;
                fly = false;
            }
        }
    }

    public void CountBBJFlyTime()
    {
        countflytime += Time.deltaTime;
    }

    /// <summary>
    /// After 3 s grounded the animator switches to changetoxiuxian. After 3 more seconds it returns
    /// to idle and both timers restart, so the cycle repeats every 6 s of standing.
    /// </summary>
    public void ChangeIdle()
    {
        if (characterController.isGrounded)
        {
            count_changeidle_time += Time.deltaTime;
        }

        if (count_changeidle_time > 3f)
        {
            animator.SetBool("changetoxiuxian", true);
            animator.SetBool("idle", false);
            change_to_idle += Time.deltaTime;
            if (change_to_idle > 3f)
            {
                animator.SetBool("changetoxiuxian", false);
                animator.SetBool("idle", true);
                change_to_idle = 0;
                count_changeidle_time = 0;
            }
        }
    }

    /// <summary>
    /// Runs only if the player is alive. The paditx effect appears 0.1 s later at ground height (y
    /// = 0).
    /// </summary>
    public override void GapDeath()
    {
        if (!is_death)
        {
            setDead();
            animator.SetTrigger("dead");
            animator.SetBool("fly", false);
            StartCoroutine(ShengChengPadiTX());
        }
    }

    /// <summary>
    /// is_death becomes false at once, but hazards and input stay off until ChangeGangFuHuo sets
    /// ZhunBeiHaole 0.5 s later. The difficulty index is lowered and saved on each revive.
    /// </summary>
    public void FuHuo()
    {
        GameObject temp = Instantiate(Fuhuo_TX, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
        Destroy(temp, 2f);
        animator.SetTrigger("fuhuo");
        is_death = false;
        isDeadForCollHitBox = false;
        isDeadShowCollHitBox = false;
        PlayerDeadCollider.SetActive(false);

        BBJShuJu.DecreaseDifficultyIndex();
        SaveData.save();
        // The shop role is removed only when step400ShowShopRole is nonzero and the player is more
        // than 5 units past MianFeiPiFu.
        if (GameData.step400ShowShopRole != 0)
        {
                if (transform.position.x > StageManager.Instant.MianFeiPiFu + 5)
                {
                    StageManager.Instant.RemoveShopRole(1);
                }
        }
        x = 0;
        StartCoroutine(ChangeGangFuHuo());
    }

    public void CreatFuHuo_Tx()
    {
        GameObject temp = Instantiate(Fuhuo_TX, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
        Destroy(temp, 2f);
    }

    public bool getCan_down_mouse()
    {
        return down_mouse_work;
    }

    /// <summary>
    /// Deaths routed through setDeadForCollHitBox set isDeadForCollHitBox before setDead runs, so
    /// for them this coroutine ends with no revive and no game-over screen.
    /// </summary>
    IEnumerator CallGameOver(float time)
    {
        Debug.Log("----------------------------------------------------进入CallGameOver函数");
        if (!isDeadForCollHitBox)
        {
            float initValue = Random.value;
            // Random.value lies in 0..1. With a Fuhuojilv of 0.2, about one death in five waits 3
            // s and resets to the origin point instead of ending the run.
            if (initValue <= GameData.Instance.heroObj.dataArray[GameData.heroID].Fuhuojilv)
            {
                yield return new WaitForSeconds(3);
                StageManager.Instant.OriginPointInit();
            }
            else
            {
                yield return new WaitForSeconds(time);
                Debug.Log("skinIDskinIDskinIDskinIDskinIDskinID" + skinID);
                // The free-unlock menu replaces game over once only: the player must have reached
                // MianFeiPiFu without wearing skin 1, and the flag is set to 1 so later deaths go
                // to gameOver.
                if (StageManager.Instant.GetFixedPos() >= StageManager.Instant.MianFeiPiFu && skinID != 1 && GameData.step400DeadShowShopRoleMenu == 0)
                {
                    GameData.step400DeadShowShopRoleMenu = 1;
                    GameHUDControl.Instance.openMianfeiJiesuo(1);
                }
                else
                {
                    GameHUDControl.Instance.gameOver();
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Every hazard tag is checked only in the ready state. A collider has one tag, so at most
        // one branch matches.
        if (CurrentGangFuHuo == GangFuHuo.ZhunBeiHaole)
        {
            if (other.tag == MyData.Tag.Car.ToString())
            {
                ColliderCar(other);
                Debug.Log("被车撞了");
            }

            if (other.tag == MyData.Tag.TNT.ToString())
            {
                ColliderTnt(other);
                Debug.Log("撞到了TNT!");
            }

            if (other.tag == MyData.Tag.DianWang.ToString())
            {
                ColliderElectric(other);
                Debug.Log("撞到了电网!");
            }

            if (other.tag == MyData.Tag.ShiRenHua.ToString())
            {
                ColliderShiRenHua(other);
                Debug.Log("撞到了食人花!");
            }

            if (other.tag == MyData.Tag.BuShouJia.ToString())
            {
                ColliderBuShouJia(other);
                Debug.Log("撞到了捕兽夹!");
            }

            if (other.tag == MyData.Tag.JiBi.ToString())
            {
                ColliderJinBi(other);
                Debug.Log("撞到金币");
            }

            if (other.tag == MyData.Tag.Gap.ToString())
            {
                ColliderGap(other);
                Debug.Log("撞到缝隙");
            }

            if (other.tag == MyData.Tag.TanHuang.ToString())
            {
                ColliderSpring(other);
                Debug.Log("碰到弹簧");
            }

            if (other.tag == MyData.Tag.DaoJu.ToString())
            {
                ColliderDaoJu(other);
                Debug.Log("碰到道具");
            }

            if (other.tag == MyData.Tag.penhuo.ToString())
            {
                ColliderPenhuo(other);
                Debug.Log("碰到道具");
            }


            if (other.tag == MyData.Tag.dici.ToString())
            {
                ColliderDici(other);
                Debug.Log("碰到道具");
            }

            if (other.tag == MyData.Tag.shixiang.ToString())
            {
                ColliderShixiang(other);
                Debug.Log("碰到道具");
            }

            if (other.tag == MyData.Tag.gunshi.ToString())
            {
                ColliderGunshi(other);
                Debug.Log("被车撞了");
            }
        }

        Debug.Log(other.name);
        // The flag check sits outside the ready gate, so checkpoints register even while dead or
        // just revived.
        if (other.tag == MyData.Tag.Flag.ToString())
        {
            CollideQiZi(other);
            Debug.Log("撞到了旗子!");
        }
    }

    void ColliderDaoJu(Collider other)
    {
        Music.Instance().playSound("sd_daoju");
    }

    void ColliderCar(Collider other)
    {
        Music.Instance().playSound("Audio_Car");
        CheZhuangSi();
    }

    void ColliderGunshi(Collider other)
    {
        Music.Instance().playSound("Audio_Car");
        CreatJiGuanTX(GunShi_Tx, transform.position);
        CheZhuangSi();
    }

    /// <summary>
    /// setDead runs before Tanhuang is set, so the death state and game-over timer are in place
    /// while the 1.5 s tween lifts the player to y = 20.
    /// </summary>
    void ColliderSpring(Collider other)
    {
        setDead();
        Music.Instance().playSound("Audio_Spring");
        transform.DOMove(new Vector3(transform.position.x, 20f, transform.position.z), 1.5f);
        Tanhuang = true;
    }

    void ColliderPenhuo(Collider other)
    {
        Music.Instance().playSound("Audio_Gap");
        CreatJiGuanTX(PenhuoJiguan_Tx, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z));
        setDead();
        animator.SetTrigger("dead");
        animator.SetBool("fly", false);
    }

    void ColliderDici(Collider other)
    {
        CreatJiGuanTX(DiCi_Tx, new Vector3(transform.position.x, transform.position.y - 0.5F, transform.position.z));
        setDead();
        animator.SetTrigger("dead");
        animator.SetBool("fly", false);
    }

    void ColliderShixiang(Collider other)
    {
        CreatJiGuanTX(ShiXiangJiZhong, transform.position);
        setDead();
        animator.SetTrigger("dead");
        animator.SetBool("fly", false);
    }

    /// <summary>
    /// Spawns an effect at pos that removes itself after 2 s.
    /// </summary>
    void CreatJiGuanTX(GameObject texiao, Vector3 pos)
    {
        GameObject go = Instantiate(texiao);
        go.transform.position = pos;
        Destroy(go, 2f);
    }

    void ColliderElectric(Collider other)
    {
        Music.Instance().playSound("Audio_Electric");
        other.transform.GetComponent<dianwangdaoju>().CreatElectricSmogEffect();
        dianside();
    }

    void ColliderGap(Collider other)
    {
        Music.Instance().playSound("Audio_Gap");
        other.transform.GetComponent<JudgePlayerEnter>().CreatTx_caizhong();
        GapDeath();
    }

    /// <summary>
    /// Adds the current hero's Zengjiajinbi both to the saved gold and to the HUD's tally for this
    /// run.
    /// </summary>
    void ColliderJinBi(Collider other)
    {
        Gold.Instance.setGold(GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi);
        GameHUDControl.Instance.shoujijinbi += GameData.Instance.heroObj.dataArray[GameData.heroID].Zengjiajinbi;
        Music.Instance().playSound("Audio_GetCoin");
    }

    void CollideQiZi(Collider collider)
    {
        FlagMarkCtro mark = collider.gameObject.GetComponent<FlagMarkCtro>();
        StageManager.Instant.SetMarkPos(mark.GetDistance());

        if (GameData.FirstPlay == 0)
        {
            GameData.FirstPlay = 1;
            SaveData.save();
        }

        // Only in these three task states, and only on the first flag contact (PengdaoQiziSetYiCi
        // is 0), does the truncated x become the initial position and the normal refresh task
        // start.
        if (StageManager.GetCurrentTaskState() == TaskState.NormalRefeshTask
            || StageManager.GetCurrentTaskState() == TaskState.Succeed
            || StageManager.GetCurrentTaskState() == TaskState.Defeat)
        {
            if (StageManager.Instant.PengdaoQiziSetYiCi == 0)
            {
                StageManager.Instant.Set_initPos((int)transform.position.x);
                StageManager.Instant.SetStartNormal_EndNormalRefreshTask(true);
                StageManager.Instant.PengdaoQiziSetYiCi++;
            }
        }
    }

    public void ColliderTnt(Collider collider)
    {
        ColliderTnt(collider.gameObject);
    }

    void ColliderShiRenHua(Collider other)
    {
        Music.Instance().playSound("Audio_Flower");
        setDead();
        animator.SetTrigger("dead");
        animator.SetBool("fly", false);
        other.transform.GetComponent<shirenhuajiguan>().CreatEatEffect();
    }

    void ColliderBuShouJia(Collider other)
    {
        Music.Instance().playSound("Audio_Traps");
        setDead();
        animator.SetTrigger("dead");
        animator.SetBool("fly", false);
        other.transform.GetComponent<bushoujia>().CreatTrapEffect();
    }

    /// <summary>
    /// The explosion effect and the TNT object are removed. If the player is already dead, the body
    /// is still thrown by BoomFly, without the death animation.
    /// </summary>
    void ColliderTnt(GameObject obj)
    {
        Music.Instance().playSound("Audio_Boom");
        GameObject boom = Instantiate(Resources.Load("Effect/EffectTNT"), transform.position, Quaternion.identity) as GameObject;
        Destroy(boom, 1f);
        Destroy(obj);

        if (!is_death)
        {
            setDead();
            BoomFly();
            animator.SetTrigger("dead");
            animator.SetBool("fly", false);
        }
        else if (is_death)
        {
            Debug.Log("进入炸弹");
            setDead();
            BoomFly();
        }
    }

    void ColliderTnt_dead(GameObject obj)
    {
        Music.Instance().playSound("Audio_Boom");
        GameObject boom = Instantiate(Resources.Load("Effect/EffectTNT"), transform.position, Quaternion.identity) as GameObject;
        Destroy(boom, 1f);
        Destroy(obj);
        setDead();
        BoomFly();
    }

    /// <summary>
    /// Guards against a second death; dianside_ itself has no alive check.
    /// </summary>
    public void dianside()
    {
        if (!is_death)
        { dianside_(); }
    }

    public void dianside_()
    {
        setDead();
        animator.SetTrigger("dianside");
        animator.SetBool("fly", false);
    }

    /// <summary>
    /// Plays only the electric-death animation; it does not call setDead.
    /// </summary>
    public void DeathAndHitElectric()
    {
        animator.SetTrigger("dianside");
        animator.SetBool("fly", false);
    }

    /// <summary>
    /// Runs at most once per death because of isDeadForCollHitBox, which FuHuo clears. The Electric
    /// and Spring cases do not call setDead, and unknown deadType values are ignored.
    /// </summary>
    public void setDeadForCollHitBox(int deadType, GameObject obj)
    {
        if (isDeadForCollHitBox)
        {
            return;
        }
        else
        {
            isDeadForCollHitBox = true;
        }

        switch (deadType)
        {
            case (int)HitBoxIndex.Electric:
                obj.GetComponent<dianwangdaoju>().CreatElectricSmogEffect();
                DeathAndHitElectric();
                break;
            case (int)HitBoxIndex.TNT:
                ColliderTnt_dead(obj);
                break;
            case (int)HitBoxIndex.BushouJia:
                obj.GetComponent<bushoujia>().CreatTrapEffect();
                setDead();
                break;
            case (int)HitBoxIndex.Spring:
                Music.Instance().playSound("Audio_Spring");
                transform.DOMove(new Vector3(transform.position.x, 20f, transform.position.z), 1.5f);
                break;
            case (int)HitBoxIndex.ShiRenHua:
                Music.Instance().playSound("Audio_Flower");
                setDead();
                obj.GetComponent<shirenhuajiguan>().CreatEatEffect();
                break;
            case (int)HitBoxIndex.PenhuoJigui:
                Music.Instance().playSound("Audio_Flower");
                setDead();
                break;
            case (int)HitBoxIndex.DiciJigui:
                Music.Instance().playSound("Audio_Flower");
                setDead();
                break;
            case (int)HitBoxIndex.PenhuoJigui4:
                Music.Instance().playSound("Audio_Flower");
                setDead();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The roll effect shows for 0.5 s on every call. Death, the throw and the animation happen
    /// only if the player was alive. realLength is zeroed on every call.
    /// </summary>
    public void CheZhuangSi()
    {
        CreatJiGuanTX(GunShi_Tx, transform.position);
        FangunTX.SetActive(true);
        StartCoroutine(JinYongFanGun(0.5f));

        if (!is_death)
        {
            animator.SetTrigger("chezhuangsi");
            animator.SetBool("fly", false);
            setDead();
            BoomFly();
        }
        StageManager.Instant.realLength = 0;
    }

    IEnumerator JinYongFanGun(float time)
    {
        yield return new WaitForSeconds(time);
        FangunTX.SetActive(false);
    }

    IEnumerator ShengChengPadiTX()
    {

        yield return new WaitForSeconds(0.1f);
        Instantiate(paditx, new Vector3(this.transform.position.x, 0, this.transform.position.z), Quaternion.identity);
    }

    /// <summary>
    /// On each death, the dead collider appears 0.5 s later and disappears 0.1 s after that.
    /// </summary>
    void ActiveDeadCollider()
    {
        if (!PlayerDeadCollider.active && is_death && !isDeadShowCollHitBox)
        {
            isDeadShowCollHitBox = true;
            StartCoroutine(showDeadCollHitBox());
        }
    }

    IEnumerator showDeadCollHitBox()
    {
        yield return new WaitForSeconds(0.5f);

        PlayerDeadCollider.SetActive(true);
        StartCoroutine(DisableDeadCollHitBox());
    }

    IEnumerator DisableDeadCollHitBox()
    {
        yield return new WaitForSeconds(0.1f);

        PlayerDeadCollider.SetActive(false);
    }

    /// <summary>
    /// Example: with the player at x 20 and the camera at 12 the gap is 8, so input is allowed;
    /// with the camera at 10 the gap is 10, so input is blocked.
    /// </summary>
    void ScopePlayerCamera()
    {
        if (Mathf.Abs(transform.position.x - BBJCamera.position.x) < 9f)
        { down_mouse_work = true; }
        else
        { down_mouse_work = false; }
    }

    /// <summary>
    /// While dead, a realLength truncated to int that beats BestRecord is stored and saved.
    /// </summary>
    void RecordBestRecord()
    {
        if (is_death && GameData.BestRecord < (int)StageManager.Instant.realLength)
        {
            GameData.BestRecord = (int)StageManager.Instant.realLength;
            SaveData.save();
        }
    }

    void DisplayTutorialTips()
    {
        if (GameHUDControl.Instance == null)
        {
            return;
        }
        // On first play, x < -17 shows tip 0 and -17 < x ≤ -10 shows tip 1. For x > -10, tip 1 and
        // then tip 2 are both set in the same frame, so tip 2 is the last call. At exactly -17
        // neither of the first two calls is made.
        if (GameData.FirstPlay == 0)
        {
            if (transform.position.x < -17)
            {
                GameHUDControl.Instance.setYindaoTips(0);
            }

            if (transform.position.x > -17)
            {
                GameHUDControl.Instance.setYindaoTips(1);
            }
            if (transform.position.x > -10)
            {
                GameHUDControl.Instance.setYindaoTips(2);
            }
        }
        else
        {
            GameHUDControl.Instance.setYindaoTips(-1);
        }
        // 位置
        if (transform.position.x > 0)
        {
            if (transform.position.x < 4 && GameData.KaishiGo == 0)
            { GameHUDControl.Instance.setYindaoTips(3); }
        }
        // Once the player passes x 4, KaishiGo is set and saved, and tip 3 stops for good.
        if (transform.position.x > 4 && GameData.KaishiGo == 0)
        { GameData.KaishiGo = 1; SaveData.save(); }
    }

    /// <summary>
    /// The prompt opens when either the player's x or the recorded meters for the current level
    /// reach its unlock limit, and that scene is not yet unlocked.
    /// </summary>
    void OpenNewSceneTips()
    {
        if ((myPlayer.transform.position.x >= GameData.UnLockLimits[GameData.levelID])
            || (GameData.levelMi[GameData.levelID] >= GameData.UnLockLimits[GameData.levelID]))
        {
            if (GameData.UnLockNewScene[GameData.levelID] == 0)
            {
                GameHUDControl.Instance.openLevelJiesuo();
            }
        }
    }

    /// <summary>
    /// The tween rises to y 5 in 0.35 s and yoyos back down, 0.7 s in all. The upward v3_gravity.y
    /// of 20 is then worn down by gravity.
    /// </summary>
    void BoomFly()
    {
        transform.DOMoveY(5f, 0.35f).SetLoops(2, LoopType.Yoyo);
        v3_gravity.y = 20;
    }

    public int GetBuShu()
    {
        return bushu_int;
    }

    public void SetBushu()
    {
        bushu_int = 0;
    }

    void CountBushu()
    {
        bushu_int++;
    }

    /// <summary>
    /// The 0.5 s delay keeps hazards and input off right after a start or a revive; it also lets
    /// spring physics resume.
    /// </summary>
    IEnumerator ChangeGangFuHuo()
    {
        yield return new WaitForSeconds(0.5f);

        CurrentGangFuHuo = GangFuHuo.ZhunBeiHaole;
        Tanhuang = false;
    }
}
