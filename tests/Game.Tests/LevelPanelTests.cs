/*
 * Drives a level through the Play and Host helpers and checks which of five HUD panels are active
 * after deaths, revives, rewards, an unlock, an upload, leaving, the pop-up panels and the coin
 * grab. Die moves the player only when given an x, calls GapDeath and waits 1.6 s (80 frames).
 * Press taps a HUD button and then waits. Retry taps chonglai and waits 0.6 s. After every test,
 * Dispose fails it if any script logged an exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPanelTests : System.IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so this check runs
    /// once per test.
    /// </summary>
    public void Dispose() { Assert.Empty(StandIn.Errors); }

    static GameHUDControl Hud => Host.Live<GameHUDControl>();

    static string Panels()
    {
        GameHUDControl hud = Hud;
        GameObject[] panels = { hud.shibaiPlane, hud.fuhuoPlane, hud.zaixianjiangliPlane, hud.shuangbeijiangliPlane, hud.levelJiesuoPlane };
        // The array fixes the order, which expectations such as "fuhuoPlane zaixianjiangliPlane"
        // rely on. It reads activeSelf, and gives an empty string when no panel is open.
        return string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name));
    }

    static void Die(float? x = null)
    {
        MyPlayer player = MyPlayer.myPlayer;
        if (x != null) player.transform.position = new Vector3(x.Value, 0, 3);
        player.GapDeath();
        Host.Seconds(1.6f);
    }

    static void Press(System.Action<GameHUDControl> button, float seconds = 0)
    {
        Host.Press(button);
        Host.Seconds(seconds);
    }

    static void Retry() { Press(h => h.chonglai(), 0.6f); }

    /// <summary>The player runs into coins one after another, each on a plain road laid where it stands.</summary>
    static void PickUpCoins(int count)
    {
        for (int coin = 0; coin < count; coin++)
        {
            Vector3 at = MyPlayer.myPlayer.transform.position;
            Object.Instantiate(StageManager.Instant.roads[(int)Road.RoadType.Type01], at - new Vector3(1, 0, 0), Quaternion.identity).GetComponent<Road>().SetAllAttach(true);
            Host.Seconds(0.1f);
        }
    }

    [Fact]
    public void DyingOnATrapRevivesAtTheSpotByTheHerosChanceElseOpensTheFailPanelAndSavesTheBestDistance()
    {
        MyPlayer player = Play.ToLevel();
        // With the current hero's Fuhuojilv at 1 the player revives half a unit on: 30 becomes
        // 30.5. At 0 the death stands and the fail panel opens.
        GameData.Instance.heroObj.dataArray[GameData.heroID].Fuhuojilv = 1;
        DieOnTrap(30);
        Host.Seconds(2);
        Assert.False(player.is_death);
        Assert.Equal(30.5f, player.transform.position.x);
        Assert.Equal("", Panels());

        GameData.Instance.heroObj.dataArray[GameData.heroID].Fuhuojilv = 0;
        DieOnTrap(35);
        Assert.True(player.is_death);
        Assert.Equal("shibaiPlane", Panels());
        // A relaunch from Play.Save and 3.5 s later, BestRecord holds 35, the x of the second,
        // fatal trap.
        Play.Launch(Play.Save);
        Host.Seconds(3.5f);
        Assert.Equal(35, GameData.BestRecord);
    }

    static void DieOnTrap(float x)
    {
        // The BuShouJia road goes half a unit before x and the player stands on x, then 1.6 s
        // pass.
        Object.Instantiate(StageManager.Instant.roads[(int)Road.RoadType.BuShouJia], new Vector3(x - 0.5f, 0, 3), Quaternion.identity);
        MyPlayer.myPlayer.transform.position = new Vector3(x, 0, 3);
        Host.Seconds(1.6f);
    }

    [Fact]
    public void ReviveForGoldOrByAnAdAtTheSpotOrGiveUpAndRestartAtTheLastFlag()
    {
        MyPlayer player = Play.ToLevel();
        player.transform.position = new Vector3(20, 0, 3);
        Host.Seconds(0.5f);
        Die(110);
        Assert.Equal("fuhuoPlane", Panels());
        GameData.gold = 100;
        // With 100 gold the revive fails with a tip and the shop panel opens. With 200 it goes
        // through and leaves 50, so it costs 150.
        Press(h => h.fuhuo(0), 0.5f);
        Assert.Equal("金币不足", Play.Tip);
        Assert.True(Shop.Instance.shopPanel.activeSelf);
        GameData.gold = 200;
        Press(h => h.fuhuo(0));
        Assert.Equal(50, GameData.gold);
        Assert.Equal("", Panels());
        Assert.False(player.is_death);
        Assert.Equal(110.5f, player.transform.position.x);

        Die();
        // Setting guanggao to 1 lets the ad revive, fuhuo(1), put the player back at 110.5 after
        // 0.1 s.
        GameData.guanggao = 1;
        Press(h => h.fuhuo(1), 0.1f);
        Assert.Equal("", Panels());
        Assert.False(player.is_death);
        Assert.Equal(110.5f, player.transform.position.x);

        Die();
        // Giving up the revive opens shibaiPlane, and Retry restarts at 20.5, not at the death
        // point.
        Press(h => h.closeFuhuo());
        Assert.Equal("shibaiPlane", Panels());
        Retry();
        Assert.Equal("", Panels());
        Assert.False(player.is_death);
        Assert.Equal(20.5f, player.transform.position.x);
    }

    [Fact]
    public void OnlineAndDoubleRewardsPayTheirGoldOrTheCoinsPickedUpOrTwiceAsMuchAfterAnAd()
    {
        Play.ToLevel();
        GameData.guanggao = 1;
        // With miao at 60 the online panel opens, and choice 0 pays 150 and resets the shown
        // countdown to 180. At miao 180, choice 1 brings gold from 150 to 450 and shows a +300
        // tip.
        SaveData.miao = 60;
        Die();
        Assert.Equal("zaixianjiangliPlane", Panels());
        Press(h => h.closeZaixianjiangli(0), 0.7f);
        Assert.Equal(150, GameData.gold);
        Assert.Equal("shibaiPlane", Panels());
        Assert.Equal("180", Hud.zaixianjiangliTime.text);

        Retry();
        SaveData.miao = 180;
        Die();
        Press(h => h.closeZaixianjiangli(1), 0.7f);
        Assert.Equal(450, GameData.gold);
        Assert.Equal("金币+300", Play.Tip);
        Assert.Equal("shibaiPlane", Panels());

        Retry();
        SaveData.miao = 300;
        Die();
        // At miao 300 the revive panel opens as well. Choice 2 pays nothing and leaves only
        // fuhuoPlane.
        Assert.Equal("fuhuoPlane zaixianjiangliPlane", Panels());
        Press(h => h.closeZaixianjiangli(2));
        Assert.Equal(450, GameData.gold);
        Assert.Equal("fuhuoPlane", Panels());

        Retry();
        SaveData.miao = 0;
        // With miao at 0 and guanggao still 1, three coins take gold from 450 to 453. The double
        // panel shows 3 and 6, and choice 1 pays the 3 (456).
        PickUpCoins(3);
        Assert.Equal(453, GameData.gold);
        Die();
        Assert.Equal("shuangbeijiangliPlane", Panels());
        Assert.Equal(("3", "6"), (Hud.shoujijinbiText.text, Hud.shoujijinbix2Text.text));
        Press(h => h.closeShuangbeijiangli(1), 0.7f);
        Assert.Equal(456, GameData.gold);
        Assert.Equal("shibaiPlane", Panels());

        Retry();
        PickUpCoins(3);
        Die();
        // Three more coins make 459, and choice 0 pays the doubled 6, giving 465.
        Press(h => h.closeShuangbeijiangli(0), 0.7f);
        Assert.Equal(465, GameData.gold);
        Assert.Equal("金币+6", Play.Tip);
        Assert.Equal("shibaiPlane", Panels());
    }

    [Fact]
    public void PastTheUnlockDistanceTheTipAndPanelAppearAndTheNextLevelLoads()
    {
        Play.ToLobby();
        // Sets the level-0 distance to the first unlock limit before starting, which brings up
        // wenzi4. After the death and closeMianfeiJiesuo(0), the unlock panel shows beside the
        // fail one.
        GameData.levelMi[0] = GameData.UnLockLimits[0];
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        Assert.NotNull(Host.Find("wenzi4"));
        Assert.Equal("", Panels());
        Die();
        Press(h => h.closeMianfeiJiesuo(0));
        Assert.Equal("shibaiPlane levelJiesuoPlane", Panels());
        // closeLevelJiesuo(1) loads Level0_1 within 0.5 s, sets levelID to 1 and marks
        // UnLockNewScene[1].
        Press(h => h.closeLevelJiesuo(1), 0.5f);
        Assert.Equal("Level0_1", StandIn.ActiveScene);
        Assert.Equal(1, GameData.levelID);
        Assert.Equal(1, GameData.UnLockNewScene[1]);
    }

    [Fact]
    public void UploadingABetterScoreOnlineShowsItOnTheLobbysLeaderboard()
    {
        Play.ToLevel();
        // Before the first death the upload is refused with a tip. After dying at 30 the panel
        // shows 30 and no earlier rank.
        Press(h => h.openShangchuan());
        Assert.Equal("进行完新手引导后再上传成绩", Play.Tip);
        Die(30);
        Press(h => h.openShangchuan());
        Assert.True(Hud.shangchuanPanel.activeSelf);
        Assert.Equal("30", Hud.bencizongchengji.text);
        Assert.Equal("无", Hud.shangcipaiming.text);
        // An unreachable network blocks the upload. A stored score of 30 is refused against 30,
        // while 29 is accepted and replaced by 30.
        Application.internetReachability = NetworkReachability.NotReachable;
        Press(h => h.shangchuan());
        Assert.Equal("联网后可上传成绩", Play.Tip);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        GameData.oldScore = 30;
        Press(h => h.shangchuan());
        Assert.Equal("当前分数低于排行榜分数", Play.Tip);
        GameData.oldScore = 29;
        Press(h => h.shangchuan(), 0.1f);
        Assert.Equal("上传成功", Play.Tip);
        Host.Seconds(3);
        Assert.Equal("LobbyHUD", StandIn.ActiveScene);
        Assert.Equal(30, GameData.oldScore);
        // The "me" object's parent is the player's leaderboard row, and its fourth child holds the
        // distance text.
        Transform myRow = Host.Find("me").transform.parent;
        Assert.Equal("30米", myRow.GetChild(3).GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void LeavingTipsWhileTheGuideRunsOrGoesToTheLobbyWithOrWithoutTheHeroPanel()
    {
        Play.ToLevel();
        // While the guide runs, backMap(0) only shows a tip and the scene stays Level_0_00.
        Press(h => h.backMap(0), 1);
        Assert.Equal("正在进行新手引导，无法退出游戏", Play.Tip);
        Assert.Equal("Level_0_00", StandIn.ActiveScene);
        // backLobbyUp reaches the lobby with pifuPanel open. Once the guide has ended, backLobby
        // reaches it with the panel closed.
        Press(h => h.backLobbyUp(), 0.5f);
        Assert.Equal("LobbyHUD", StandIn.ActiveScene);
        Assert.True(Host.Live<LobbyHUDControl>().pifuPanel.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.closePifu());
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        Press(h => h.backLobby(), 0.5f);
        Assert.Equal("LobbyHUD", StandIn.ActiveScene);
        Assert.False(Host.Live<LobbyHUDControl>().pifuPanel.activeSelf);
    }

    [Fact]
    public void PauseDrawAndLosePanelsCloseAfterTheirBoxShrinksAndWinAndLoseOpenTheirOwn()
    {
        Play.ToLevel();
        PauseScript pause = Host.Live<PauseScript>();
        // OpenPause needs 0.3 s before pauseObj is at full scale. After ClosePause the panel stays
        // active until 0.3 s pass, and the draw and lose panels behave the same way.
        Host.Press<PauseScript>(p => p.OpenPause());
        Host.Seconds(0.3f);
        Assert.True(pause.pausePanel.activeSelf);
        Assert.Equal(Vector3.one, pause.pauseObj.localScale);
        Host.Press<PauseScript>(p => p.ClosePause());
        Assert.True(pause.pausePanel.activeSelf);
        Host.Seconds(0.3f);
        Assert.False(pause.pausePanel.activeSelf);

        PingjuScript draw = Host.Live<PingjuScript>();
        Host.Press<PingjuScript>(p => p.OpenPingju());
        Assert.True(draw.pingjuPanel.activeSelf);
        Host.Press<PingjuScript>(p => p.ClosePingju());
        Host.Seconds(0.3f);
        Assert.False(draw.pingjuPanel.activeSelf);

        WinScript win = Host.Live<WinScript>();
        Host.Press<WinScript>(w => w.OpenShengli());
        Assert.True(win.shengliPanel.activeSelf);
        // The win panel closes at once, and opening the lose panel does not bring it back.
        Host.Press<WinScript>(w => w.CloseShengli());
        Assert.False(win.shengliPanel.activeSelf);
        LoseScript lose = Host.Live<LoseScript>();
        Host.Press<LoseScript>(l => l.OpenShibai());
        Assert.True(lose.shibaiPanel.activeSelf);
        Assert.False(win.shengliPanel.activeSelf);
        Host.Press<LoseScript>(l => l.CloseShibai());
        Host.Seconds(0.3f);
        Assert.False(lose.shibaiPanel.activeSelf);
    }

    [Fact]
    public void GrabbingCoinsAddsFiftyATapUntilThePointersTurnOrATooFastRateThenPaysAndReturnsToTheWinPanel()
    {
        Play.ToLevel();
        Host.Press<WinScript>(w => w.OpenShengli());
        Host.Press<WinScript>(w => w.CloseShengli());
        QiangjinbiScript grab = Host.Live<QiangjinbiScript>();
        // Two taps 2.1 s apart give x100. The confirm button appears only after 3 more seconds,
        // with the price hidden.
        Host.Press<QiangjinbiScript>(q => q.openGold());
        Host.Press<QiangjinbiScript>(q => q.qiangjinbi());
        Host.Seconds(2.1f);
        Host.Press<QiangjinbiScript>(q => q.qiangjinbi());
        Assert.Equal("x100", grab.goldNumText.text);
        Assert.False(grab.goldQueding.activeSelf);
        Host.Seconds(3);
        Assert.True(grab.goldQueding.activeSelf);
        Assert.False(grab.goldPrice.activeSelf);
        // Buying adds the 100 gold, closes goldPanel and shows the win panel again.
        Host.Press<QiangjinbiScript>(q => q.buyGold());
        Assert.Equal(100, GameData.gold);
        Assert.Equal("金币+100", Play.Tip);
        Assert.False(grab.goldPanel.activeSelf);
        Assert.True(Host.Live<WinScript>().shengliPanel.activeSelf);

        Host.Press<QiangjinbiScript>(q => q.openGold());
        // Two taps with no wait between them bring up the price and x36000 after 1 s. Buying then
        // fails with a tip and leaves gold at 100.
        Host.Press<QiangjinbiScript>(q => q.qiangjinbi());
        Host.Press<QiangjinbiScript>(q => q.qiangjinbi());
        Host.Seconds(1);
        Assert.True(grab.goldPrice.activeSelf);
        Assert.Equal("x36000", grab.goldNumText.text);
        Host.Press<QiangjinbiScript>(q => q.buyGold());
        Assert.Equal("支付失败", Play.Tip);
        Assert.Equal(100, GameData.gold);
    }

    [Fact]
    public void TheAdsSettingAtLevelStartShowsTheVideoReviveAndClaimButtonsBesideTheGoldOnes()
    {
        Play.ToLevel();
        guanggaoScript ads = Host.Live<guanggaoScript>();
        // With guanggao unset, both video buttons are hidden.
        Assert.False(ads.shipinFuhuo.activeSelf);
        Assert.False(ads.zaixianjiangliShipinLingqu.activeSelf);

        Press(h => h.backLobby(), 0.5f);
        GameData.guanggao = 1;
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        // The lookup is repeated because the new level scene holds a new guanggaoScript. With
        // guanggao at 1, the video buttons show and the gold buttons sit at x -87 and -97.8.
        ads = Host.Live<guanggaoScript>();
        Assert.True(ads.shipinFuhuo.activeSelf);
        Assert.True(ads.zaixianjiangliShipinLingqu.activeSelf);
        Assert.Equal(-87, ads.fuhuo.rectTransform.anchoredPosition.x);
        Assert.Equal(-97.8f, ads.zaixianjiangliLingqu.rectTransform.anchoredPosition.x);
    }

    [Fact]
    public void GameOverChoosesThePanelByDeathsDistanceOnlineTimeForcedAdAndCollectedCoins()
    {
        Play.ToLevel();
        // Setting 100 collected coins still opens shibaiPlane here, and the countdown text plus
        // miao stays within 60 to 61.
        Hud.shoujijinbi = 100;
        Die();
        Assert.Equal("shibaiPlane", Panels());
        Assert.InRange(int.Parse(Hud.zaixianjiangliTime.text) + SaveData.miao, 60, 61);

        Retry();
        SaveData.miao = 60;
        // At miao 60, dying at x 110 adds the revive panel to the online one, while dying where
        // Retry leaves the player shows only the online one.
        Die(110);
        Assert.Equal("fuhuoPlane zaixianjiangliPlane", Panels());
        Retry();
        Die();
        Assert.Equal("zaixianjiangliPlane", Panels());

        Retry();
        SaveData.miao = 0;
        // With miao at 0 and guanggao at 1, the first death shows the double panel and the next
        // one the revive panel.
        GameData.guanggao = 1;
        Die();
        Assert.Equal("shuangbeijiangliPlane", Panels());
        Retry();
        Die();
        Assert.Equal("fuhuoPlane", Panels());

        Retry();
        // With the forced ad on and kanguanggaoMiao at 180, the death opens only shibaiPlane and
        // brings kanguanggaoMiao back to 0 or 1. The next death shows the double panel.
        GameData.kaiguan_qiangzhiguanggao = 1;
        SaveData.kanguanggaoMiao = 180;
        Die();
        Assert.Equal("shibaiPlane", Panels());
        Assert.InRange(SaveData.kanguanggaoMiao, 0, 1);
        Retry();
        Die();
        Assert.Equal("shuangbeijiangliPlane", Panels());
    }
}
