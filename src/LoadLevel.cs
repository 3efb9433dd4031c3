/*
 * Switches scenes either directly or through LoadingHUD. Both methods first record the target in
 * sceneName, and loadNewLevel then opens LoadingHUD instead of the target.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 场景切换
/// </summary>
public class LoadLevel
{
    public enum SceneName
    {
        GameStart,
        StartHUD,
        LobbyHUD,
        MapHUD,
        LoadingHUD,
    }

    /// <summary>
    /// 要进入的场景，LoadingHUD加载完后进入它
    /// </summary>
    public static string sceneName;

    /// <summary>
    /// 经过加载界面进入场景
    /// </summary>
    public static void loadNewLevel(string name)
    {
        sceneName = name;
        // The enum member's name is used as the scene name, so it must match a scene added to the
        // build.
        SceneManager.LoadScene(SceneName.LoadingHUD.ToString());
    }

    /// <summary>
    /// 直接进入场景
    /// </summary>
    public static void loadLevel(string name)
    {
        sceneName = name;
        SceneManager.LoadScene(name);
    }
}
