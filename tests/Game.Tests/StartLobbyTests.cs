/*
 * Drives the game through its launch, loading, title and lobby scenes and checks what each shows
 * and stores. Each test starts a run through Play, with a new save folder unless Play.Save is
 * passed back. It then advances play time with Host.Seconds or single frames with StandIn.Frame,
 * and presses controls through Host.Press. Afterwards it reads the active scene, GameData fields
 * and the active state of lobby objects. Several tests relaunch on the same save to check what a
 * later start restores, and all of them share static state such as GameData and Play.Save, so they
 * must not run in parallel.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartLobbyTests
{
    /// <summary>
    /// Read through the Music singleton on every access, so it always reflects the instance of the
    /// current run.
    /// </summary>
    static AudioSource MusicSource => Music.Instance().MusicSource;

    /// <summary>
    /// Gives false for a paused or stopped source even when "bg_menu" is the loaded clip, which the
    /// title test relies on.
    /// </summary>
    static bool MenuMusicPlaying => MusicSource.isPlaying && MusicSource.clip.name == "bg_menu";

    /// <summary>
    /// A later start: the run relaunches on the current save and, as the second test checks, lands
    /// in the lobby without the title page.
    /// </summary>
    static LobbyHUDControl LaterStartToLobby()
    {
        // Passing Play.Save back keeps the save written by the earlier run instead of making a new
        // folder.
        Play.Launch(Play.Save);
        Host.Seconds(4);
        return Host.Live<LobbyHUDControl>();
    }

    [Fact]
    public void LaunchShowsTheSplashForThreeSecondsThenLoadsGameStartAndHidesIt()
    {
        Play.Launch();
        // The splash is looked up after one frame and kept as a reference, so its activeSelf can
        // still be read after the scene has changed.
        StandIn.Frame();
        GameObject splash = Host.Find("splash");
        // 2.9 s is just under the three-second mark; the 0.2 s below brings the total to 3.1 s, so
        // the two checks bracket the switch.
        Host.Seconds(2.9f);
        Assert.True(splash.activeSelf);
        Assert.Equal("Launch", StandIn.ActiveScene);

        Host.Seconds(0.2f);
        Assert.False(splash.activeSelf);
        Assert.Equal("GameStart", StandIn.ActiveScene);
    }

    [Fact]
    public void FirstStartNamesThePlayerAndGoesToTheTitleLaterStartsGoToTheLobbyCountingIsInGame()
    {
        Play.Launch();
        Host.Seconds(3.5f);
        Assert.Equal("StartHUD", StandIn.ActiveScene);
        string name = GameData.myName;
        // The generated name is "玩家" followed by exactly four digits.
        Assert.Matches(new Regex("^玩家[0-9]{4}$"), name);
        // isMinGan has to report "客服" as a match.
        Assert.True(GameData.isMinGan("客服"));
        // A first start leaves isGame at 1 and isInGame at 0.
        Assert.Equal(1, GameData.isGame);
        Assert.Equal(0, GameData.isInGame);

        // Each later start keeps the name and raises isInGame by one, so it reads 1 after the
        // first relaunch and 2 after the second.
        for (int start = 1; start <= 2; start++)
        {
            LaterStartToLobby();
            Assert.Equal("LobbyHUD", StandIn.ActiveScene);
            Assert.Equal(name, GameData.myName);
            Assert.Equal(1, GameData.isGame);
            Assert.Equal(start, GameData.isInGame);
        }
    }

    [Fact]
    public void LoadingScreenShowsATipFillsTheBarMovesThePigThenLetsTheSceneIn()
    {
        Play.Launch();
        Host.Seconds(3);
        // Up to 25 single frames are stepped until LoadingHUD is active, so the test stops on its
        // first frame instead of stepping past it with a time jump.
        for (int i = 0; i < 25 && StandIn.ActiveScene != "LoadingHUD"; i++) StandIn.Frame();
        Assert.Equal("LoadingHUD", StandIn.ActiveScene);
        LoadingHUDControl loading = Host.Live<LoadingHUDControl>();

        StandIn.Frame();
        Assert.StartsWith("温馨提示：", loading.Tips.text);
        // The tip must carry text after its "温馨提示：" prefix.
        Assert.True(loading.Tips.text.Length > "温馨提示：".Length);
        float[] fills = new float[3];
        for (int i = 0; i < 3; i++)
        {
            fills[i] = loading.jindutiao.fillAmount;
            // The pig's x position is -330 + fill × 660. A fill of 0 gives -330, 1/3 gives -110
            // and 2/3 gives 110, checked to two decimals.
            Assert.Equal(-330f + fills[i] * 660f, loading.pig.rectTransform.anchoredPosition.x, 2);
            Assert.Equal("LoadingHUD", StandIn.ActiveScene);
            StandIn.Frame();
        }
        // The bar gains one third per frame. Rounded to four places, that reads 0, 0.3333, 0.6666,
        // and on the following frame StartHUD has replaced the loading scene.
        Assert.Equal(new[] { 0f, 0.3333f, 0.6666f }, fills.Select(f => (float)System.Math.Round(f, 4)));
        Assert.Equal("StartHUD", StandIn.ActiveScene);
    }

    [Fact]
    public void TitlePlaysTheMenuMusicOnceAndGoesOnToTheLobby()
    {
        Play.Launch();
        // music is off in a new save; switched on before GameBean reads the save
        GameData.yinyue = 1;
        Host.Seconds(3.5f);
        // The menu music plays on the title once music is switched on.
        Assert.True(MenuMusicPlaying);

        // paused, so a second start of the menu music would show as playing
        Music.Instance().PauseMusic();
        Host.Press<StartHUDControl>(s => s.openLobby());
        Host.Seconds(1);
        Assert.Equal("LobbyHUD", StandIn.ActiveScene);
        // Still paused in the lobby, which shows the lobby did not start the menu music again; the
        // same holds on return to the title.
        Assert.False(MusicSource.isPlaying);
        Host.Press<LobbyHUDControl>(l => l.back());
        Host.Seconds(1);
        Assert.Equal("StartHUD", StandIn.ActiveScene);
        Assert.False(MusicSource.isPlaying);
    }

    [Fact]
    public void LobbyOnAFirstStartShowsSignInOpenRedDotsSoundOffFirstLevelFirstHeroAndTheLicencePage()
    {
        Play.Launch();
        // The same 5.5 s wait that Play.ToLobby uses before checking for the title.
        Host.Seconds(5.5f);
        Host.Press<StartHUDControl>(s => s.openLobby());
        Host.Seconds(1);
        LobbyHUDControl lobby = Host.Live<LobbyHUDControl>();

        Assert.True(lobby.kelingqu.activeSelf && lobby.lingqutexiao.activeSelf);
        Assert.False(lobby.mingrilingqu.activeSelf);
        Assert.True(lobby.paihangHongdian.activeSelf);
        Assert.False(lobby.pifuHongdian.activeSelf || lobby.levelHongdian.activeSelf);
        // A new save has both music and sound off, so only the "Off" icons show.
        Assert.True(lobby.yinyueOff.activeSelf && lobby.yinxiaoOff.activeSelf);
        Assert.False(lobby.yinyueOn.activeSelf || lobby.yinxiaoOn.activeSelf);
        // On the first level the left arrow is hidden and the right arrow and kaishi are shown.
        Assert.False(lobby.levelJiantou[0].activeSelf);
        Assert.True(lobby.levelJiantou[1].activeSelf && lobby.kaishi.activeSelf);
        // Only the model for hero 0 is active.
        Assert.Equal(new[] { "Hero0" }, RoleSkinCtro.Instance.roleSkins.Where(m => m.activeSelf).Select(m => m.name));
        Assert.Equal("0/10", lobby.shoujiText.text);

        Assert.True(lobby.banhao.activeSelf && lobby.duihao.activeSelf);
        Assert.False(lobby.xieyi.activeSelf || lobby.neirongObj.Any(n => n.activeSelf));
        Host.Press<LobbyHUDControl>(l => l.openDuihao());
        Assert.False(lobby.duihao.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.opneXieyiPanel());
        Assert.True(lobby.xieyiPanel.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.closeXieyiPanel());
        Assert.False(lobby.xieyiPanel.activeSelf);
        // banhaoJixu hides banhao, shows every neirongObj and moves isGame from 1 to 2.
        Host.Press<LobbyHUDControl>(l => l.banhaoJixu());
        Assert.False(lobby.banhao.activeSelf);
        Assert.True(lobby.neirongObj.All(n => n.activeSelf));
        Assert.Equal(2, GameData.isGame);

        lobby = LaterStartToLobby();
        // banhao is shown again on a later start.
        Assert.True(lobby.banhao.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.opneXieyiPanel());
        Host.Press<LobbyHUDControl>(l => l.banhaoJixu());
        // banhaoJixu also closes the xieyiPanel that was left open, and isGame stays at 2.
        Assert.False(lobby.banhao.activeSelf || lobby.xieyiPanel.activeSelf);
        Assert.Equal(2, GameData.isGame);
    }

    [Fact]
    public void LobbyOnALaterStartShowsTheSavedStateAndOpensTheHeroPanelAndLeaderboardWhenAsked()
    {
        Play.ToLobby();
        // These values are changed in the first run and are only checked after the relaunch below.
        GameData.gold = 2000;
        GameData.yinxiao = 1;
        GameData.levelID = 2;
        GameData.heroID = 3;
        GameData.UnLockNewScene[1] = 1;
        GameData.shoujiNum[2] = 4;
        Host.Press<LobbyHUDControl>(l => l.setYinyue());

        Play.Launch(Play.Save);
        // The two static flags are set after Launch but before any time passes, so the lobby finds
        // them when it opens.
        LobbyHUDControl.shop = true;
        LobbyHUDControl.OpenPaiHang = true;
        Host.Seconds(4);
        LobbyHUDControl lobby = Host.Live<LobbyHUDControl>();
        Assert.True(MenuMusicPlaying);
        Assert.True(lobby.pifuHongdian.activeSelf && lobby.levelHongdian.activeSelf);
        Assert.True(lobby.yinyueOn.activeSelf && lobby.yinxiaoOn.activeSelf);
        // Level 2 is the last level, so only the left arrow shows.
        Assert.True(lobby.levelJiantou[0].activeSelf);
        Assert.False(lobby.levelJiantou[1].activeSelf);
        // shoujiNum[2] = 4 out of 10 is shown for the saved level 2.
        Assert.Equal("4/10", lobby.shoujiText.text);
        Assert.Equal(new[] { "Hero3" }, RoleSkinCtro.Instance.roleSkins.Where(m => m.activeSelf).Select(m => m.name));

        Assert.True(lobby.pifuPanel.activeSelf);
        // The lobby clears the shop flag once it has opened the hero panel.
        Assert.False(LobbyHUDControl.shop);
        Assert.True(lobby.paihangPanel.activeSelf);
        // Opening the leaderboard hides its red dot.
        Assert.False(lobby.paihangHongdian.activeSelf);
    }

    [Fact]
    public void SettingsFlipMusicAndSoundWithTheirIconsAndSaveAndThePauseTogglesInALevelDoTheSame()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        Host.Press<LobbyHUDControl>(l => l.openShezhi());
        Assert.True(lobby.shezhiPanel.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.setYinyue());
        Host.Press<LobbyHUDControl>(l => l.setYinxiao());
        // Both settings flip from 0 on the new save to 1.
        Assert.Equal((1, 1), (GameData.yinyue, GameData.yinxiao));
        Assert.True(lobby.yinyueOn.activeSelf && lobby.yinxiaoOn.activeSelf);
        Assert.False(lobby.yinyueOff.activeSelf || lobby.yinxiaoOff.activeSelf);
        Assert.True(MenuMusicPlaying);
        // Turning music off stops the source, and turning it on again above restarts the menu
        // clip.
        Host.Press<LobbyHUDControl>(l => l.setYinyue());
        Assert.False(MusicSource.isPlaying);
        Assert.True(lobby.yinyueOff.activeSelf);
        Assert.False(lobby.yinyueOn.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.setYinyue());
        Host.Press<LobbyHUDControl>(l => l.setYinxiao());
        Assert.True(MenuMusicPlaying);
        Assert.True(lobby.yinxiaoOff.activeSelf);
        Assert.False(lobby.yinxiaoOn.activeSelf);
        Host.Press<LobbyHUDControl>(l => l.closeShezhi());
        Assert.False(lobby.shezhiPanel.activeSelf);

        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        PauseScript pause = Host.Live<PauseScript>();
        // The pause toggles read opposite to GameData. With yinyue at 1, yinyue.isOn is false, and
        // with yinxiao at 0, yinxiao.isOn is true.
        Assert.Equal((false, true), (pause.yinyue.isOn, pause.yinxiao.isOn));
        Host.Press<PauseScript>(p => p.setYinyue());
        Host.Press<PauseScript>(p => p.setYinxiao());
        // Each press flips its setting, from (1, 0) to (0, 1).
        Assert.Equal((0, 1), (GameData.yinyue, GameData.yinxiao));
        Assert.False(MusicSource.isPlaying);

        lobby = LaterStartToLobby();
        // The later start shows what the level's pause toggles saved.
        Assert.True(lobby.yinyueOff.activeSelf && lobby.yinxiaoOn.activeSelf);
    }

    [Fact]
    public void LevelArrowsSwitchTheLevelMoveTheMapsRecolourTheCameraAndShowCollectionAndMetresToUnlock()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        GameData.levelMi[0] = 1200;
        Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        // Half a second lets the maps finish sliding before their positions are read.
        Host.Seconds(0.5f);
        Assert.Equal(1, lobby.levelID);
        Assert.Equal(new[] { -56.98f, 1.92f, 58.12f }, lobby.levelObj.Select(m => (float)System.Math.Round(m.transform.position.x, 2)));
        Assert.Equal(new Color(128 / 255f, 197 / 255f, 1, 1), lobby.camera3d.backgroundColor);
        Assert.True(lobby.levelJiantou.All(a => a.activeSelf));
        Assert.Equal("0/10", lobby.shoujiText.text);
        Assert.False(lobby.kaishi.activeSelf);
        // Level 1 is not yet unlocked, so jiesuo replaces kaishi and "300" is shown.
        Assert.True(lobby.jiesuo.activeSelf && lobby.jiesuohaixu.activeSelf);
        Assert.Equal("300", lobby.mapJiesuoNum.text);

        Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        // Only one of these two presses moves on, since level 2 is the last; the right arrow hides
        // there.
        Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        Assert.Equal(2, lobby.levelID);
        Assert.False(lobby.levelJiantou[1].activeSelf);
        Assert.Equal("5500", lobby.mapJiesuoNum.text);

        Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        // Three left presses from level 2 stop at level 0; the third has no effect.
        Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        Host.Seconds(0.5f);
        Assert.Equal(0, lobby.levelID);
        Assert.Equal(new[] { 0f, 58.9f, 115.1f }, lobby.levelObj.Select(m => (float)System.Math.Round(m.transform.position.x, 2)));
        Assert.Equal(new Color(169 / 255f, 241 / 255f, 1, 1), lobby.camera3d.backgroundColor);
        Assert.False(lobby.levelJiantou[0].activeSelf);
        Assert.True(lobby.kaishi.activeSelf);
        Assert.False(lobby.jiesuo.activeSelf);
    }

    [Fact]
    public void HeroPanelSwitchesTheModelAndShowsEachHerosPriceCurrencyLockOrStart()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        HeroScript hero = Host.Live<HeroScript>();
        // Names of the active objects among the six, in this fixed order, so each assert states
        // exactly which ones are shown.
        string[] Shown() => new[] { hero.start, hero.buy, hero.Jiesuo, hero.buyType.gameObject, hero.heroPrice.gameObject, hero.heroMijiesuo.gameObject }
            .Where(g => g.activeSelf).Select(g => g.name).ToArray();
        // Single throws unless exactly one model is active.
        string Model() => RoleSkinCtro.Instance.roleSkins.Single(m => m.activeSelf).name;

        Host.Press<LobbyHUDControl>(l => l.openPifu());
        Host.Seconds(1);
        Assert.True(lobby.pifuPanel.activeSelf);
        Assert.False(lobby.bottomPanel.activeSelf || lobby.level.activeSelf);
        Assert.Equal(new Vector3(0, 1.4f, 16), lobby.camera3d.transform.position);
        Assert.False(lobby.heroJiantou[0].activeSelf);
        // Hero 0 is owned, so only start is shown.
        Assert.Equal(new[] { "start" }, Shown());

        Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        Assert.Equal("Hero1", Model());
        Assert.Equal(new[] { "buy", "Jiesuo", "heroPrice", "heroMijiesuo" }, Shown());
        // Hero 1 is locked by record, and its text names the threshold of 150.
        Assert.Equal("记录超过150后解锁", hero.heroMijiesuo.text);
        Assert.True(lobby.heroJiantou.All(a => a.activeSelf));

        Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        Assert.Equal(new[] { "buy", "buyType", "heroPrice" }, Shown());
        Assert.Null(Host.Find("yuan"));
        // Hero 2 is priced in buyType0 at "2000", with no "yuan" object.
        Assert.Equal(("buyType0", "2000", "heroName2"), (hero.buyType.sprite.name, hero.heroPrice.text, hero.heroNameImage.sprite.name));

        Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        Assert.Equal(new[] { "buy", "buyType", "heroPrice" }, Shown());
        Assert.NotNull(Host.Find("yuan"));
        // Hero 3 is priced in buyType1 at "6.00" and shows the "yuan" object.
        Assert.Equal(("buyType1", "6.00", "heroType2"), (hero.buyType.sprite.name, hero.heroPrice.text, hero.heroTypeImage.sprite.name));

        // Six presses from hero 3 reach hero 8, the last, where the right arrow hides.
        for (int i = 0; i < 6; i++) Host.Press<LobbyHUDControl>(l => l.moveRightUp());
        Assert.Equal("Hero8", Model());
        Assert.False(lobby.heroJiantou[1].activeSelf);
        Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        Assert.Equal("Hero7", Model());
        Assert.Equal("heroName7", hero.heroNameImage.sprite.name);
        // once hero 2 is owned, the money hero 3's RMB sign goes with it for hero 2 and hero 1
        GameData.pifu[2] = 1;
        // Four left presses from hero 7 come back to hero 3, which still shows "yuan".
        for (int i = 0; i < 4; i++) Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        Assert.NotNull(Host.Find("yuan"));
        Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        Assert.Null(Host.Find("yuan"));
        Host.Press<LobbyHUDControl>(l => l.moveLeftUp());
        Assert.Equal("Hero1", Model());
        Assert.Null(Host.Find("yuan"));

        Host.Press<LobbyHUDControl>(l => l.closePifu());
        Host.Seconds(1);
        Assert.False(lobby.pifuPanel.activeSelf);
        Assert.True(lobby.bottomPanel.activeSelf && lobby.level.activeSelf);
        // Closing the panel returns the camera from (0, 1.4, 16) to its lobby position.
        Assert.Equal(new Vector3(0, 6.8f, 2.5f), lobby.camera3d.transform.position);
    }

    [Fact]
    public void BackAndOpenGushiGoToTheTitleAndOnAndroidEscapeGoesBackAndMoreGamesOpensTheLink()
    {
        Play.ToLobby();
        // Counted first so that only opens made by this test are measured.
        int opened = PhoneSdk.MoreGames.Opened;
        // Off Android, Escape and linkMoreGame do nothing: the scene stays LobbyHUD and the count
        // is unchanged.
        StandIn.KeyDown(KeyCode.Escape);
        Host.Seconds(1);
        Host.Press<LobbyHUDControl>(l => l.linkMoreGame());
        Assert.Equal("LobbyHUD", StandIn.ActiveScene);
        Assert.Equal(opened, PhoneSdk.MoreGames.Opened);

        Application.platform = RuntimePlatform.Android;
        Host.Press<LobbyHUDControl>(l => l.linkMoreGame());
        // On Android, linkMoreGame opens the more-games page once.
        Assert.Equal(opened + 1, PhoneSdk.MoreGames.Opened);
        StandIn.KeyDown(KeyCode.Escape);
        Host.Seconds(1);
        Assert.Equal("StartHUD", StandIn.ActiveScene);

        Host.Press<StartHUDControl>(s => s.openLobby());
        Host.Seconds(1);
        // OpenGushi also leads back to the title.
        Host.Press<LobbyHUDControl>(l => l.OpenGushi());
        Host.Seconds(1);
        Assert.Equal("StartHUD", StandIn.ActiveScene);
    }

    [Fact]
    public void LobbyHeroFliesWhenClickedInIdleIsIdleAgainAfterTheFlyAndSpinsOnlyWhileTheHeroPanelIsOpen()
    {
        Play.ToLobby();
        GameObject model = Host.Find("Hero0");
        Animator animator = model.GetComponent<Animator>();
        // Compares layer 0's full path hash with "Base Layer." plus the state name.
        bool InState(string state) => animator.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer." + state);

        Host.PointerUp(Host.ScreenOf("Hero0"));
        Assert.True(InState("Fly"));
        // After 1.1 s the Fly clip has ended and the hero is back in Idle, so a second click flies
        // again.
        Host.Seconds(1.1f);
        Assert.True(InState("Idle"));
        Host.PointerUp(Host.ScreenOf("Hero0"));
        Assert.True(InState("Fly"));

        Host.Seconds(1);
        Assert.Equal(180f, model.transform.localEulerAngles.y, 1);
        Host.Press<LobbyHUDControl>(l => l.openPifu());
        Host.Seconds(1);
        // With the hero panel open for a second, the model has turned from 180° to somewhere
        // between 204° and 207°.
        Assert.InRange(model.transform.localEulerAngles.y, 204f, 207f);
        Host.PointerUp(Host.ScreenOf("Hero0"));
        Assert.True(InState("Fly"));
        Host.Press<LobbyHUDControl>(l => l.closePifu());
        // Closing the panel sets the angle back to 180° at once, without waiting.
        Assert.Equal(180f, model.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void OpenShopShowsOnlyTheChosenPageAndKaiguanOpensSignInAndTipsThatItemsAreShort()
    {
        Play.ToLobby();
        Shop shop = Host.Live<Shop>();
        Host.Press<LobbyHUDControl>(l => l.openShop(0));
        Assert.True(shop.shopPanel.activeSelf);
        // Only the page with the index passed to openShop is active.
        Assert.Equal(new[] { true, false }, shop.pages.Select(p => p.activeSelf));
        Host.Press<LobbyHUDControl>(l => l.openShop(1));
        Assert.Equal(new[] { false, true }, shop.pages.Select(p => p.activeSelf));

        Host.Press(() => KaiguanOpenControl.openQiandao());
        Assert.True(Host.Live<QiandaoScript>().qiandaoPanel.activeSelf);
        Host.Press(() => KaiguanOpenControl.openDaojulibao());
        // The Daojulibao opener shows the "道具不足" tip through MyTips.
        Assert.Equal("道具不足", Play.Tip);
    }
}
