/*
 * Drives a level run frame by frame through the Play, Host and StandIn helpers, and checks what
 * the level lays ahead, removes behind, kills, pays and saves. Most tests start from Play.ToLevel,
 * or from Level, which writes prepared GameData to the save and re-enters the level from the lobby
 * so the run reads it. Glide moves the player along x in steps of at most one unit, held at height
 * 2, and advances one StandIn frame per step. The remaining helpers read the scene: children of a
 * named root, the newest task board, effects at the scene root, playing clips and the hero's
 * animator state. Dispose fails any test that left entries in StandIn.Errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelRunTests : System.IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so an error StandIn
    /// collected anywhere in a test fails that test here.
    /// </summary>
    public void Dispose() { Assert.Empty(StandIn.Errors); }

    [Fact]
    public void RunLaysRoadsMapsFlagsPropsShopHeroesAndTaskBoardsAheadAndRemovesThemBehind()
    {
        MyPlayer player = Play.ToLevel();
        // Gliding to 150.5 passes the 150 metre mark, so a shop hero must exist while no task
        // board has been laid yet.
        Glide(player, 150.5f);
        // Only children carrying a Road component count. The range checks that roads about 20
        // behind the player (150.5 − 130) are already removed, and that roads at least 6.5 ahead
        // (157 − 150.5) are laid.
        List<float> roads = Children("roadRoot").Where(r => r.GetComponent<Road>() != null).Select(r => r.position.x).ToList();
        Assert.InRange(roads.Min(), 129, 131);
        Assert.True(roads.Max() >= 157);
        Assert.InRange(Children("flagRoot").Count, 3, 4);
        // The newest flag is at 160, the next multiple of 20 past 150.5. Three or four kept flags
        // means the oldest survivor is at 120 or 100.
        Assert.Equal(160, Children("flagRoot").Max(f => f.position.x));
        Assert.Equal(new Vector3(111, 2, 3.5f), Host.Find("prop").transform.position);
        Assert.NotNull(Host.Find("shopRole"));
        Assert.Null(Host.Find("TaskBoard"));

        // By 200.5 the shop hero behind is gone and the first task board has been laid.
        Glide(player, 200.5f);
        Assert.Null(Host.Find("shopRole"));
        Assert.NotNull(Host.Find("TaskBoard"));

        Glide(player, 510.5f);
        // After 510.5 the oldest map piece lies between 310 and 361, and the pieces reach at least
        // the player's x.
        Assert.InRange(Children("mapRoot").Min(m => m.position.x), 310, 361);
        Assert.True(Children("mapRoot").Max(m => m.position.x) >= 510);
        Assert.Equal(3, Children("TaskBoardRoot").Count);
        Assert.True(Children("TaskBoardRoot").Min(t => t.position.x) > 290);
    }

    [Fact]
    public void PointerDownJumpsAndFliesForTheHerosFlightTimePointerUpDropsAndLandingRaisesDustAndSound()
    {
        // Hero 8 is owned and chosen in the save, so its flight time applies to the jump below.
        MyPlayer player = Level(() => { GameData.pifu[8] = 1; GameData.heroID = 8; });
        GameData.yinxiao = 1;
        Vector3 screen = new Vector3(640, 360);
        Host.PointerDown(screen);
        Assert.True(Sounding("Audio_Jump"));
        // With the pointer still held after 2.2 seconds, the hero is airborne between heights 2
        // and 3. Its x has moved at 6 per second from −19.5: −19.5 + 6 × 2.2 = −6.3, checked to
        // within half a unit.
        Host.Seconds(2.2f);
        Assert.InRange(player.transform.position.y, 2, 3);
        Assert.InRange(player.transform.position.x, -19.5f + 6 * 2.2f - 0.5f, -19.5f + 6 * 2.2f + 0.5f);
        // 0.6 seconds more with the pointer still down ends the flight. The hero is back at y 0
        // and the landing effect and clip are up.
        Host.Seconds(0.6f);
        Assert.Equal(0, player.transform.position.y);
        Assert.True(Shown("eff_chengTu"));
        Assert.True(Sounding("Audio_DownGround"));
        Host.PointerUp(screen);

        // Once landed and released, the player's x stays the same for half a second.
        float landed = player.transform.position.x;
        Host.Seconds(0.5f);
        Assert.Equal(landed, player.transform.position.x);
        Host.PointerDown(screen);
        // A 0.3 second press leaves the hero above height 1 at release. It is down again 0.3
        // seconds later, more than 2 units further on.
        Host.Seconds(0.3f);
        Host.PointerUp(screen);
        Assert.True(player.transform.position.y > 1);
        Host.Seconds(0.3f);
        Assert.Equal(0, player.transform.position.y);
        Assert.True(player.transform.position.x > landed + 2);
    }

    [Fact]
    public void EachTrapRoadKillsThePlayerWithItsAnimationEffectAndSound()
    {
        MyPlayer player = Play.ToLevel();
        GameData.yinxiao = 1;
        // Each entry pairs a trap road with the animator state, root-level effect and clip its
        // kill should show, and null skips that check. The spring comes last so the height check
        // after the loop applies to it.
        var traps = new (Road.RoadType road, string state, string effect, string sound)[]
        {
            (Road.RoadType.BuShouJia, "dead", "bushoujiatexiao", "Audio_Traps"),
            (Road.RoadType.DianWang, "dianside", "dianwangtexiao", "Audio_Electric"),
            (Road.RoadType.ShiRenHua, "dead", "shirenhuatexiao", "Audio_Flower"),
            (Road.RoadType.TNT, "dead", "EffectTNT", "Audio_Boom"),
            (Road.RoadType.DiCi, "dead", "DiCi_Tx", null),
            (Road.RoadType.Penhuo, "dead", "PenhuoJiguan_Tx", "Audio_Gap"),
            (Road.RoadType.shixiang, "dead", "ShiXiangJiZhong", null),
            (Road.RoadType.Type00, "dead", "caizhongtexiao", "Audio_Gap"),
            (Road.RoadType.TanHuang, null, null, "Audio_Spring"),
        };
        foreach (var trap in traps)
        {
            // Every trap starts from InitTarget(−17.5) and 0.6 seconds. The road is then placed at
            // −17.5, which Place instantiates at −18.
            StageManager.Instant.InitTarget(-17.5f);
            Host.Seconds(0.6f);
            GameObject road = Place((int)trap.road, -17.5f);
            // Penhuo must not kill within its first 0.9 seconds, and sd_penhuo is playing during
            // them. Only the further 0.2 seconds below must kill.
            if (trap.road == Road.RoadType.Penhuo)
            {
                Host.Seconds(0.9f);
                Assert.False(player.is_death);
                Assert.True(Sounding("sd_penhuo"));
            }
            Host.Seconds(0.2f);
            Assert.True(player.is_death, trap.road.ToString());
            Assert.True(trap.state == null || InState(player, trap.state), trap.road.ToString());
            Assert.True(trap.effect == null || Shown(trap.effect), trap.road.ToString());
            Assert.True(trap.sound == null || Sounding(trap.sound), trap.road.ToString());
            // When the obstacle has an Animation, its last played clip must be attack. When it has
            // none, both sides of the check are null.
            Animation attack = road.GetComponent<Road>().obstacle.GetComponent<Animation>();
            Assert.Equal(attack == null ? null : "attack", attack?.played);
            // 0.8 seconds lets the death play out before the road is destroyed and the next entry
            // resets with InitTarget.
            Host.Seconds(0.8f);
            Object.Destroy(road);
        }
        // the spring, the last, throws the player up
        Assert.True(player.transform.position.y > 5);
    }

    [Fact]
    public void CarsAndRollingStonesComeEveryFiveSecondsAndKnockThePlayerDown()
    {
        MyPlayer player = Play.ToLevel();
        GameData.yinxiao = 1;
        Transform[] spawners = { Host.Find("CreatCar").transform, Host.Find("CreatGunshi").transform };
        // Children the spawners already hold are marked seen first, so only children added
        // afterwards count as spawns.
        var seen = new HashSet<Transform>(spawners.SelectMany(s => Enumerable.Range(0, s.childCount).Select(s.GetChild)));
        var spawnFrames = new List<int>[] { new List<int>(), new List<int>() };
        for (int frame = 0; frame < 500; frame++)
        {
            StandIn.Frame();
            for (int i = 0; i < 2; i++)
                if (Enumerable.Range(0, spawners[i].childCount).Count(c => seen.Add(spawners[i].GetChild(c))) > 0) spawnFrames[i].Add(frame);
        }
        // The first two spawns of each spawner are exactly 250 frames apart, the five seconds of
        // the title.
        Assert.All(spawnFrames, frames => Assert.Equal(250, frames[1] - frames[0]));

        foreach (Transform spawner in spawners)
        {
            StageManager.Instant.InitTarget(-17.5f);
            Host.Seconds(0.6f);
            Vector3 home = spawner.position;
            // The spawner is moved to the player's x, keeping its z, so its next car or stone runs
            // into the player. The 350 frame limit covers a spawn that can be up to 250 frames
            // away.
            spawner.position = new Vector3(-17.5f, 0, home.z);
            for (int frame = 0; frame < 350 && !player.is_death; frame++) StandIn.Frame();
            Assert.True(player.is_death, spawner.name);
            Assert.True(InState(player, "chezhuangsi"));
            Assert.True(Shown("GunShi_Tx"));
            Assert.True(player.FangunTX.activeSelf);
            Assert.True(Sounding("Audio_Car"));
            // The spawner goes back home, and one second passes before the other spawner is tried.
            spawner.position = home;
            Host.Seconds(1);
        }
    }

    [Fact]
    public void TrapsUnderTheDeadPlayersFallBoxGoOff()
    {
        MyPlayer player = Play.ToLevel();
        foreach (var (road, effect) in new[] { (Road.RoadType.BuShouJia, "bushoujiatexiao"), (Road.RoadType.DianWang, "dianwangtexiao"), (Road.RoadType.ShiRenHua, "shirenhuatexiao") })
        {
            StageManager.Instant.InitTarget(-17.5f);
            Host.Seconds(0.6f);
            // A Type00 road under the player kills it within 0.1 seconds. Only then is the trap
            // placed at the same x, under the falling player.
            GameObject pit = Place((int)Road.RoadType.Type00, -17.5f);
            Host.Seconds(0.1f);
            Assert.True(player.is_death);
            GameObject trap = Place((int)road, -17.5f);
            // The trap's effect is absent 0.3 seconds after placement and shown by 0.6, so it goes
            // off after a delay rather than at once.
            Host.Seconds(0.3f);
            Assert.False(Shown(effect), road.ToString());
            Host.Seconds(0.3f);
            Assert.True(Shown(effect), road.ToString());
            Assert.True(road != Road.RoadType.DianWang || InState(player, "dianside"));
            // Two seconds let the death finish before both roads are destroyed and the next trap
            // is tried.
            Host.Seconds(2);
            Object.Destroy(pit);
            Object.Destroy(trap);
        }
    }

    [Fact]
    public void CoinsAddTheHerosGoldAndItemsSound()
    {
        // Hero 2 is owned and chosen, so each coin is expected to add 2 gold.
        MyPlayer player = Level(() => { GameData.pifu[2] = 1; GameData.heroID = 2; });
        GameData.yinxiao = 1;
        // SetAllAttach(true) turns on the attachments of a Type01 road at the start. Picking them
        // up within 0.1 seconds must give 2 gold, shown as "2".
        Place((int)Road.RoadType.Type01, -20f).GetComponent<Road>().SetAllAttach(true);
        Host.Seconds(0.1f);
        Assert.Equal(2, GameData.gold);
        Assert.Equal("2", Host.Find("goldText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Sounding("Audio_GetCoin"));
        // A prop instantiated on the player is picked up at once, playing sd_daoju without
        // changing the gold.
        Object.Instantiate(StageManager.Instant.prop, player.transform.position, Quaternion.identity);
        Host.Seconds(0.1f);
        Assert.True(Sounding("sd_daoju"));
        // Relaunching from the save and waiting 3.5 seconds shows that the 2 gold was written to
        // the save.
        Play.Launch(Play.Save);
        Host.Seconds(3.5f);
        Assert.Equal(2, GameData.gold);
    }

    [Fact]
    public void TouchingAFlagKeepsItsMetresAsTheSavedCheckpointAndEndsTheGuide()
    {
        MyPlayer player = Play.ToLevel();
        // Gliding to 30.5 passes the flag at 20, so levelMi[0] keeps 20 and FirstPlay becomes 1.
        Glide(player, 30.5f);
        Assert.Equal(20, GameData.levelMi[0]);
        Assert.Equal(1, GameData.FirstPlay);

        Play.ToLobby(Play.Save);
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        // The next start puts the player half a unit past the checkpoint flag, at 20.5, on z 3.
        Assert.Equal(new Vector3(20.5f, 0, 3), MyPlayer.myPlayer.transform.position);
    }

    [Fact]
    public void TappingATaskBoardOpensItsTaskWhoseMetresCountDownAndSuccessPaysByDifficultyAndIsSaved()
    {
        MyPlayer player = Play.ToLevel();
        GameHUDControl hud = Host.Live<GameHUDControl>();
        Glide(player, 195.5f);
        // At 195.5 the newest board is the last child of TaskBoardRoot. Tapping it opens a 20
        // metre task, and the player is still at the height 2 Glide holds it at.
        Tap(Board());
        Assert.True(hud.renwuBg.gameObject.activeSelf);
        Assert.Equal("20", hud.miaoText.text);
        Assert.Equal(2, player.transform.position.y);
        // The counter falls with metres run: 20 at the tap and 10 ten metres on. At 216.5, past 20
        // metres, the success text wenziType[5] shows and the task panel closes.
        Glide(player, 205.5f);
        Assert.Equal("10", hud.miaoText.text);
        Glide(player, 216.5f);
        Assert.True(hud.wenziType[5].activeSelf);
        Assert.False(hud.renwuBg.gameObject.activeSelf);
        // The pay of 20 gold and its tip come 2.2 seconds after success. The relaunch shows both
        // task 0 done and the gold were saved.
        Host.Seconds(2.2f);
        Assert.Equal("金币+20", Play.Tip);
        Assert.Equal(20, GameData.gold);

        Play.Launch(Play.Save);
        Host.Seconds(3.5f);
        Assert.Equal(1, GameData.randomRenwuID1wancheng[0]);
        Assert.Equal(20, GameData.gold);
    }

    [Fact]
    public void HeroOneIsGivenFreeAt150MetresAndTappingShopHeroesOpensTheFreePanelOrBuysThem()
    {
        // Heroes 3 to 8 are owned and gold is 2000. The shop heroes laid are then expected to be
        // hero 1 and, later, hero 2 priced at all 2000.
        MyPlayer player = Level(() => { for (int i = 3; i < 9; i++) GameData.pifu[i] = 1; GameData.gold = 2000; });
        GameHUDControl hud = Host.Live<GameHUDControl>();
        Glide(player, 145.5f);
        GameObject heroOne = Host.Find("shopRole");
        // Hero 1 shows its own tip and none of the price tips, and is not owned yet.
        Assert.True(heroOne.GetComponent<ShopRole>().roles[1].gameObject.activeSelf);
        Assert.True(heroOne.GetComponent<ShopRole>().heroID1_tips.activeSelf);
        Assert.DoesNotContain(heroOne.GetComponent<ShopRole>().tips, tip => tip.activeSelf);
        Assert.Equal(0, GameData.pifu[1]);
        // At 149.5 the free-hero text wenziType[7] is up. Tapping hero 1 opens the free panel, and
        // closing it with 1 grants the hero and hides the shop hero.
        Glide(player, 149.5f);
        Assert.True(hud.wenziType[7].activeSelf);
        Tap(heroOne);
        Assert.True(hud.mianfeiJiesuoPlane.activeSelf);
        Host.Press<GameHUDControl>(h => h.closeMianfeiJiesuo(1));
        Assert.True(player.heros[1].activeSelf);
        Assert.False(heroOne.activeSelf);

        // The next shop hero, found by 295.5, is hero 2 with exactly one price tip. Tapping it
        // spends all 2000 gold without opening heroJiesuoPlane.
        Glide(player, 295.5f);
        GameObject heroTwo = Host.Find("shopRole");
        Assert.True(heroTwo.GetComponent<ShopRole>().roles[2].gameObject.activeSelf);
        Assert.Single(heroTwo.GetComponent<ShopRole>().tips, tip => tip.activeSelf);
        Tap(heroTwo);
        Assert.Equal(0, GameData.gold);
        Assert.True(player.heros[2].activeSelf);
        Assert.False(heroTwo.activeSelf);
        Assert.False(hud.heroJiesuoPlane.activeSelf);

        // After a relaunch, heroes 1 and 2 are owned and hero 2, the last bought, is chosen.
        Play.Launch(Play.Save);
        Host.Seconds(3.5f);
        Assert.Equal(1, GameData.pifu[1]);
        Assert.Equal(1, GameData.pifu[2]);
        Assert.Equal(2, GameData.heroID);
    }

    [Fact]
    public void DifficultyRisesEveryTwentyMetresWithPathAndSpeedUpTipsAndTheSpeedFollowsUpToItsCap()
    {
        MyPlayer player = Play.ToLevel();
        GameHUDControl hud = Host.Live<GameHUDControl>();
        // The steps fall between the glides: 2 at 60.5, 3 at 61.5, 5 at 101.5 and 13 at 261.5, one
        // step per 20 metres. Speed is 7.5 at difficulty 3 and 12 at 13, the cap of the title.
        Glide(player, 60.5f);
        Assert.Equal(2, GameData.nandu[0]);
        Assert.False(hud.wenziPanel1.activeSelf);
        Glide(player, 61.5f);
        Assert.Equal(3, GameData.nandu[0]);
        Assert.Equal(7.5f, player.X_Aix_Speed);
        Assert.True(hud.wenziPanel1.activeSelf);
        // At the first rise exactly one of tips 0, 2 and 3 shows and tip 1 does not. Tip 1 appears
        // by difficulty 5.
        Assert.Single(new[] { 0, 2, 3 }, i => hud.tishiwenzi[i].gameObject.activeSelf);
        Assert.False(hud.tishiwenzi[1].gameObject.activeSelf);
        Glide(player, 101.5f);
        Assert.Equal(5, GameData.nandu[0]);
        Assert.True(hud.tishiwenzi[1].gameObject.activeSelf);
        Glide(player, 261.5f);
        Assert.Equal(13, GameData.nandu[0]);
        Assert.Equal(12, player.X_Aix_Speed);
    }

    [Fact]
    public void GuideTipsFollowThePlayerUntilTheFirstFlagThenGoShowsOnceAndTheGuideObjectOnlyOnTheFirstPlay()
    {
        MyPlayer player = Play.ToLevel();
        GameHUDControl hud = Host.Live<GameHUDControl>();
        Assert.NotNull(Host.Find("navigation"));
        // Each pair is a player x and the index of the guide sprite expected there, from −18.5 up
        // to 2.5.
        foreach (var (x, tip) in new[] { (-18.5f, 0), (-15.5f, 1), (-8.5f, 2), (-0.5f, 2), (2.5f, 3) })
        {
            Glide(player, x);
            Assert.True(hud.yindaoTips.gameObject.activeSelf);
            Assert.Same(hud.yindaoTipsSprite[tip], hud.yindaoTips.sprite);
        }
        // By 5.5 the guide tips are hidden and KaishiGo is 1.
        Glide(player, 5.5f);
        Assert.False(hud.yindaoTips.gameObject.activeSelf);
        Assert.Equal(1, GameData.KaishiGo);

        // A second start from the save lays no navigation object and shows no guide tip up to
        // 22.5.
        Play.ToLobby(Play.Save);
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        Glide(MyPlayer.myPlayer, 22.5f);
        Assert.Null(Host.Find("navigation"));
        Assert.False(Host.Live<GameHUDControl>().yindaoTips.gameObject.activeSelf);
    }

    [Fact]
    public void TrapsPushShopHeroesBackAndTaskBoardsOnAndTrapRoadsAlwaysShowTheirAttachment()
    {
        Play.ToLevel();
        // The trap road is instantiated at −13 under a shop hero at z 5 and a board at z 4.5.
        // Within 0.2 seconds the hero is pushed back 4 to −16.5, the board on 5 to −7.5, and the
        // trap's attachment is on.
        GameObject trap = Place((int)Road.RoadType.DiCi, -12.5f);
        ShopRole hero = Object.Instantiate(StageManager.Instant.shopRole, new Vector3(-12.5f, 0.2f, 5), Quaternion.identity);
        GameObject board = Object.Instantiate(StageManager.Instant.TaskBoard, new Vector3(-12.5f, 0.2f, 4.5f), Quaternion.identity);
        Host.Seconds(0.2f);
        Assert.Equal(-16.5f, hero.transform.position.x);
        Assert.Equal(-7.5f, board.transform.position.x);
        Assert.True(trap.GetComponent<Road>().attachment.activeSelf);
    }

    [Fact]
    public void DistanceTaskFailsWhenThePlayerDiesOnTheWay()
    {
        MyPlayer player = Play.ToLevel();
        GameHUDControl hud = Host.Live<GameHUDControl>();
        Glide(player, 195.5f);
        Tap(Board());
        Glide(player, 205.5f);
        // The player is set on the ground at 205.5 over a BuShouJia road, since Glide would hold
        // it at height 2 above the trap.
        Place((int)Road.RoadType.BuShouJia, 205.5f);
        player.transform.position = new Vector3(205.5f, 0, 3);
        Host.Seconds(0.2f);
        // The death shows the fail text instead of success, closes the task panel, and leaves task
        // 0 not done.
        Assert.True(hud.wenziType[6].activeSelf);
        Assert.False(hud.wenziType[5].activeSelf);
        Assert.False(hud.renwuBg.gameObject.activeSelf);
        Assert.Equal(0, GameData.randomRenwuID1wancheng[0]);
    }

    [Fact]
    public void TimedTaskFailsWhenItsSecondsRunOutAndOnTheBoardAfterTheNextFlagSucceedsWithinThem()
    {
        // With task 0 of the first list already done, the board at 195.5 gives the timed task.
        // Three seconds after the tap it reads 7 seconds and 30 metres.
        MyPlayer player = Level(() => GameData.randomRenwuID1wancheng[0] = 1);
        GameHUDControl hud = Host.Live<GameHUDControl>();
        Glide(player, 195.5f);
        Tap(Board());
        Host.Seconds(3);
        Assert.Equal(new[] { "7", "30" }, new[] { hud.miaoText.text, hud.miText.text });
        // Ten metres on it reads 20 metres. Seven more seconds, ten since the tap, run the time
        // out and the fail text shows.
        Glide(player, 205.5f);
        Assert.Equal("20", hud.miText.text);
        Host.Seconds(7);
        Assert.True(hud.wenziType[6].activeSelf);

        // The board after the next flag lies between 320 and 327 and carries task type 1. 32
        // metres at a metre per frame finishes it within its seconds and saves it done.
        GameObject board = NextBoard(player);
        Assert.InRange(board.transform.position.x, 320, 327);
        Assert.True(board.GetComponent<TaskIndex>().taskType[1].activeSelf);
        Tap(board);
        Glide(player, player.transform.position.x + 32);
        Assert.True(hud.wenziType[5].activeSelf);
        Assert.Equal(1, GameData.randomRenwuID1wancheng[1]);
    }

    [Fact]
    public void JumpTaskFailsWhenItsJumpsRunOutAndOnTheBoardAfterTheNextFlagSucceedsWithinThem()
    {
        // Tasks 0 to 5 of the first list and task 0 of the second are done, so the first board
        // gives the jump task of 6 jumps over 50 metres.
        MyPlayer player = Level(() => { for (int i = 0; i < 6; i++) GameData.randomRenwuID1wancheng[i] = 1; GameData.randomRenwuID2wancheng[0] = 1; });
        GameHUDControl hud = Host.Live<GameHUDControl>();
        Glide(player, 195.5f);
        Tap(Board());
        Assert.Equal(new[] { "6", "50" }, new[] { hud.miaoText.text, hud.miText.text });
        // The player is put 0.75 into a Type02 or Type03 road past 196. sudu[0] is set to −0.5 ×
        // nandu[0] during the jumps and restored afterwards, and the player must survive them.
        Road plain = Children("roadRoot").Select(r => r.GetComponent<Road>()).First(r => r != null && r.transform.position.x > 196 && r.roadType >= Road.RoadType.Type02 && r.roadType <= Road.RoadType.Type03);
        player.transform.position = plain.transform.position + new Vector3(0.75f, 0, 0);
        float sudu = GameData.sudu[0];
        GameData.sudu[0] = -0.5f * GameData.nandu[0];
        // Each tap is one jump. Half a second later the count has dropped by one, through 5, 4 …
        // 0, and the fail text must not show before the sixth jump.
        for (int jump = 1; jump <= 6; jump++)
        {
            Assert.False(hud.wenziType[6].activeSelf);
            Host.PointerDown(new Vector3(640, 360));
            Host.PointerUp(new Vector3(640, 360));
            Host.Seconds(0.5f);
            Assert.Equal(6 - jump + "", hud.miaoText.text);
        }
        Assert.True(hud.wenziType[6].activeSelf);
        Assert.False(player.is_death);

        GameData.sudu[0] = sudu;
        GameObject board = NextBoard(player);
        Assert.True(board.GetComponent<TaskIndex>().taskType[2].activeSelf);
        Tap(board);
        // 52 metres finishes the next jump task, which pays 50 gold after 2.2 seconds and is saved
        // done.
        Glide(player, player.transform.position.x + 52);
        Assert.True(hud.wenziType[5].activeSelf);
        Host.Seconds(2.2f);
        Assert.Equal("金币+50", Play.Tip);
        Assert.Equal(50, GameData.gold);
        Assert.Equal(1, GameData.randomRenwuID2wancheng[1]);
    }

    [Fact]
    public void LaidRoadsAndFlagsFollowTheRoadOddsOfTheDifficultyAndTheFlagRate()
    {
        MyPlayer player = Play.ToLevel();
        var roads = new Dictionary<Road, bool>();
        var flags = new Dictionary<float, string>();
        // eachFrame runs before every one-metre step. It forces difficulty 0 before 280 and 4
        // after, records each new road's attachment state once, and keeps the latest label for
        // each flag x.
        Glide(player, 620.5f, () =>
        {
            GameData.nandu[0] = player.transform.position.x < 280 ? 0 : 4;
            foreach (Road road in Children("roadRoot").Select(r => r.GetComponent<Road>()).Where(r => r != null && !roads.ContainsKey(r)))
                roads[road] = road.attachment.activeSelf;
            foreach (Transform flag in Children("flagRoot"))
                flags[flag.position.x] = flag.GetComponent<FlagMarkCtro>().distanceText.text;
        });
        // Roads at or after BuShouJia in RoadType order count as traps.
        double TrapShare(IEnumerable<Road> laid) => laid.Count(r => r.roadType >= Road.RoadType.BuShouJia) / (double)laid.Count();
        // Difficulty 0 gives 5–25% traps and difficulty 4 gives 30–50%. Across the 620 metres, 12
        // distinct road types appear.
        Assert.InRange(TrapShare(roads.Keys.Where(r => r.transform.position.x < 280)), 0.05, 0.25);
        Assert.InRange(TrapShare(roads.Keys.Where(r => r.transform.position.x > 300)), 0.3, 0.5);
        Assert.Equal(12, roads.Keys.Select(r => r.roadType).Distinct().Count());

        List<Road> plain = roads.Keys.Where(r => r.roadType < Road.RoadType.BuShouJia).ToList();
        // Between 3% and 20% of plain roads carry their attachment, and none of those sits on an x
        // that is a multiple of 20.
        Assert.InRange(plain.Count(r => roads[r]) / (double)plain.Count, 0.03, 0.2);
        Assert.DoesNotContain(plain, r => roads[r] && r.transform.position.x % 20 == 0);
        List<float> at = flags.Keys.OrderBy(x => x).ToList();
        Assert.All(flags, flag => Assert.Equal(flag.Key + "米", flag.Value));
        // Flags stand at 0, 20 … 480, and the 26th is at 500 or 530. Each later flag is 50 past
        // the one before, at least 28 in all, and each is labelled with its x followed by 米.
        Assert.Equal(Enumerable.Range(0, 25).Select(i => i * 20f), at.Take(25));
        Assert.Contains(at[25], new[] { 500f, 530f });
        Assert.All(at.Skip(26).Zip(at.Skip(25)), pair => Assert.Equal(50, pair.First - pair.Second));
        Assert.True(at.Count >= 28);
    }

    /// <summary>A first run leaves the prepared state in the save; a later run takes it into the level.</summary>
    static MyPlayer Level(System.Action prepare)
    {
        // Four seconds pass after the fresh launch before prepare changes GameData. SaveData.save
        // stores it, so reloading the lobby from Play.Save and starting the game brings it into
        // the level.
        Play.Launch();
        Host.Seconds(4);
        prepare();
        SaveData.save();
        Play.ToLobby(Play.Save);
        Host.Press<LobbyHUDControl>(l => l.startGame());
        Host.Seconds(1);
        return MyPlayer.myPlayer;
    }

    /// <summary>Moves the player along x at most a metre a frame, above the traps and below the flags.</summary>
    static void Glide(MyPlayer player, float to, System.Action eachFrame = null)
    {
        float from = player.transform.position.x;
        // steps is the distance rounded up, so 195.5 to 205.5 is 10 steps of exactly 1 unit. When
        // to equals from there are no steps and no frame.
        int steps = (int)System.Math.Ceiling(System.Math.Abs(to - from));
        for (int i = 1; i <= steps; i++)
        {
            eachFrame?.Invoke();
            // Every step sets y to 2 and z to 3 whatever the old height, then advances one frame.
            player.transform.position = new Vector3(from + (to - from) * i / steps, 2, 3);
            StandIn.Frame();
        }
    }

    static List<Transform> Children(string root)
    {
        Transform t = Host.Find(root).transform;
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
    }

    static GameObject Board()
    {
        // The newest board is taken to be the last child of TaskBoardRoot.
        return Children("TaskBoardRoot").Last().gameObject;
    }

    /// <summary>Glides on until a new task board is laid ahead.</summary>
    static GameObject NextBoard(MyPlayer player)
    {
        GameObject last = Board();
        // Glides one metre at a time, up to 150 metres, until the last child changes, and fails if
        // no new board comes.
        for (int metres = 0; metres < 150 && Board() == last; metres++) Glide(player, player.transform.position.x + 1);
        Assert.True(Board() != last);
        return Board();
    }

    static void Tap(GameObject target)
    {
        // Aims one unit above the target's origin, projected by the main camera, and presses and
        // releases there.
        Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position + Vector3.up);
        Host.PointerDown(screen);
        Host.PointerUp(screen);
    }

    static GameObject Place(int road, float x)
    {
        // Instantiates the road prefab at that index half a unit left of x, on y 0 and the z of 3
        // the player runs on.
        return Object.Instantiate(StageManager.Instant.roads[road], new Vector3(x - 0.5f, 0, 3), Quaternion.identity);
    }

    static bool Shown(string effect)
    {
        // An effect counts as shown when any object of that name sits at the scene root.
        return StandIn.Objects.Any(g => g.name == effect && g.transform.parent == null);
    }

    static bool Sounding(string clip)
    {
        // Looks only at AudioSources on Music.Instance().ss and matches a playing one by clip
        // name.
        return Music.Instance().ss.gameObject.components.OfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
    }

    static bool InState(MyPlayer player, string state)
    {
        // Compares the chosen hero's layer 0 state by full path hash under "Base Layer.".
        return player.heros[GameData.heroID].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer." + state);
    }
}
