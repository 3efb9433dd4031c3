/*
 * Start screen: the static musicOpen flag survives scene loads, so the menu music starts only on
 * the first visit. openLobby plays a click sound and loads the lobby through LoadingHUD.
 */
using UnityEngine;

/// <summary>
/// 开始界面
/// </summary>
public class StartHUDControl : MonoBehaviour
{
    public static bool musicOpen = false;//菜单音乐已经开始

    void Start()
    {
        if (!musicOpen)
        {
            musicOpen = true;
            Music.Instance().playMusic("bg_menu");
        }
    }

    /// <summary>
    /// 进入大厅
    /// </summary>
    public void openLobby()
    {
        Music.Instance().playSound("sd_anjian");
        LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
    }
}
