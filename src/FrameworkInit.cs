/*
 * Boots the game once per run and keeps itself alive across scene loads. Awake stores the static
 * Instance, turns off logging on Android, sets quality level 3 and calls init, which schedules
 * next 0.1 s later and picks downPath for the editor or Android. next reads the saved
 * GameData.isGame counter: at 0 it loads startScene, otherwise it loads a level scene or the lobby
 * and counts the launch in GameData.isInGame. Both branches save through SaveData.
 */
using UnityEngine;
public class FrameworkInit : MonoBehaviour
{
    public bool isNet = true;//开启网络设置 
    public bool isNetLog = false;//注意版本发布时关闭其它调试输出
    public bool isSvnSave = true;
    public bool isShowGuide = true;
    public bool isOpenAllLevel = false;
    public bool isSingleGame = false;
    //开启游戏的部分屏蔽是否开启 用于单独调试游戏
    public bool isGame = false;
    
    public static FrameworkInit Instance;
    public LoadLevel.SceneName startScene;//第一个进入的场景
    public static float gravity = 45f;//重力参数
    public static float dTime = 0.022f;

    
    public static string downPath;
    void Awake()
    {
        Instance = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.logger.logEnabled = false;
        }
        DontDestroyOnLoad(gameObject);
		QualitySettings.SetQualityLevel (3);
        init();
    }

    public void Start()
    {
		Application.targetFrameRate = 45;
    }

    void init()
    {//保证 全部组件均已实例化
        Invoke("next", 0.1f);
		// On platforms other than the Windows editor and Android, downPath keeps its previous
		// value, which is null on the first run.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			downPath = Application.dataPath + "/Resources/DownLoad/";
				} else if (Application.platform ==RuntimePlatform.Android) {
            downPath = Application.persistentDataPath + "/";
		}
		
		Debug.Log ("hud"); 
	}

    void next()
    { 
        Debug.Log("isGameisGameisGameisGameisGameisGame===="+isGame); 
        if (GameData.isGame > 0)
        {

            Debug.Log("GameData.isGame GameData.isGame GameData.isGame ====" + GameData.isGame);
            // Instance.isGame is this component's inspector switch, not the saved GameData.isGame
            // counter tested above.
            if (Instance.isGame)
            {
                LoadLevel.loadNewLevel("Level0_" + GameData.levelID);
            }
            else
            {
                LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
            }
            GameData.isInGame += 1;
            Debug.Log("frame-----------------------GameData.isInGame==" + GameData.isInGame);
            SaveData.save();
        }
        else
        {

            Debug.Log("GameData.isGame GameData.isGame GameData.isGame ====" + GameData.isGame);
            LoadLevel.loadNewLevel(startScene.ToString());
            GameData.isGame += 1;
            SaveData.save();
        }
    }

}
