using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does, for one test: a fresh save folder, the example's scenes, the
/// leaderboard server stand-in shared by all tests (each run has its own player id).
/// </summary>
static class Play
{
    public static readonly LeaderboardServer.Server Server = LeaderboardServer.Server.Start(0);

    public static string Save { get; private set; }

    /// <summary>A new run of the program; the same save folder when one is given (a later start).</summary>
    public static void Launch(string save = null)
    {
        Save = save ?? Host.NewSaveFolder();
        Host.Start(Save, Server.Url);
        Debug.logger.logEnabled = false;
    }

    /// <summary>From launch through the title (first start only) to the lobby, past the licence page.</summary>
    public static LobbyHUDControl ToLobby(string save = null)
    {
        Launch(save);
        Host.Seconds(5.5f);
        if (Host.Live<StartHUDControl>() != null)
        {
            Host.Press<StartHUDControl>(s => s.openLobby());
            Host.Seconds(1);
        }
        Host.Press<LobbyHUDControl>(l => l.banhaoJixu());
        return Host.Live<LobbyHUDControl>();
    }

    /// <summary>From the lobby into level 0 (the guide level on a first start), the hero ready to jump.</summary>
    public static MyPlayer ToLevel()
    {
        ToLobby();
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        return MyPlayer.myPlayer;
    }

    /// <summary>The tip MyTips shows, or null when none shows.</summary>
    public static string Tip
    {
        get
        {
            MyTips tips = Host.Live<MyTips>();
            return tips.tipsPanel.activeSelf ? tips.tipsText.text : null;
        }
    }
}
