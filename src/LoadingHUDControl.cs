/*
 * Loading screen that moves to LoadLevel.sceneName. Start clears the bar, shows a random tip and
 * begins the async load with scene activation held back. Update turns load progress into the bar
 * fill and the marker position. Once progress reaches 0.9, loadEnd lets the new scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingHUDControl : MonoBehaviour
{
    private static LoadingHUDControl _instance;
    public Image jindutiao;
    public Image pig;
    public Text Tips;
    private string[] tips_str = new string[]{
            "使用金币升级主角，实力会大增哦！",
            "所有角色都可以上场，前提是你开启了他！",
            "发现无路可走的时候，多多探索周围吧！",
            "每个人攻击能力不同哦，多切换试试吧！",
            "猪猪侠是主角哦，别小看他！",
            "超人强可以砸碎有裂纹的墙壁哦！",
            "菲菲真的可以飞，不信你试！",
            "空中的网子，波比可以爬上去哦！",
            "呆呆发射的榴弹很厉害哦！",
            "悄悄告诉你，超人强真的很能打！",
            "打不过的时候，可以用道具哦！",
            "无敌护盾真的可以无敌！",
            "加血道具可以恢复大量血量！",
            "金币不足的时候，你确定不考虑买点？",
            "有时候升级会消耗钻石，多多积攒吧！",
            "完成关卡额外挑战，有大量奖励哦！",
            "关卡一遍跑不完，那就跑第二遍吧！",
            "解锁新角色后，可以去以前过不去的地方试试！",
            "小心某些怪物，他们还是挺厉害的！",
            "机关躲不过去就用无敌吧，没啥丢人的！",
            "关卡中金币，有多少收集多少！",
            "看见悬崖就别往下跳了，我看过了里边没东西！",
            "看到喷火机关可别急着过去，小心变烤猪！",
            "每个主角都可以和机关互动！",
            "利用好不同角色的能力，通关会变简单哦！",
            "别想只用猪猪侠过关，你会很辛苦的！",
            "道具不足时候，可以买一点！",
            "战斗界面左侧可以查看3星挑战近战情况！",
            "大石球是可以推动的，不信你试！",
            "离所有看上去有伤害的东西远点！",
    };
    /// <summary>
    /// LoadTime
    /// </summary>
    private int loadNum;
    public static bool pause;

    public static bool debug;
    public static bool win;
    public static bool fail;

    public static LoadingHUDControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoadingHUDControl();
            }
            return LoadingHUDControl._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    void Start()
    {

        loadNum = 0;
        jindutiao.fillAmount = 0;
        System.Random ran = new System.Random();
        // The upper bound of Next is exclusive, so RandKey falls between 0 and tips_str.Length -
        // 1.
        int RandKey = ran.Next(0, tips_str.Length);
        Tips.text = "温馨提示：" + tips_str[RandKey];
        Debug.Log("Loading Scene Name: " + LoadLevel.sceneName);
        next();
    }
    UnityEngine.AsyncOperation async;
    private int progress;
    void Update()
    {
        if (async == null)
            return;
        // With activation held, Unity stops the reported progress at 0.9, and the factor 1.111
        // stretches that to about a full bar: 0.45 gives 0.5 and 0.9 gives 0.9999.
        jindutiao.fillAmount = async.progress * 1.111f;
        // The marker runs from x = -330 at an empty bar to about +330 when full, and half fill
        // puts it at 0.
        pig.rectTransform.anchoredPosition = new Vector2(-330f + jindutiao.fillAmount * 660f, 34);
        // Progress does not pass 0.9 until activation is allowed, which is why the test uses 0.9
        // rather than 1.
        if (async.progress >= 0.9f)
        {
            loadEnd();
        }
    }

    void next()
    {
        StartCoroutine(loadScene());

    }
    IEnumerator loadScene()
    {
        Debug.Log(LoadLevel.sceneName.ToString());
        async = SceneManager.LoadSceneAsync(LoadLevel.sceneName.ToString());
        async.allowSceneActivation = false;
        yield return async;
    }

    public void loadEnd()
    {
        async.allowSceneActivation = true;
    }
}
