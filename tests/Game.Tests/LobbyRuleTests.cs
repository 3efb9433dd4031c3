/*
 * Checks lobby rules through LobbyHUDControl presses: hero purchases, collection and daily
 * rewards, the leaderboard and nickname, start-game refusals, and what the save keeps. Upload
 * sends scores to the server at Play.Server.Url so the leaderboard has rows. The row helpers read
 * a row's children by index: 0 holds the rank digits, 2 the name, 3 the metres and 4 the own-row
 * mark. Tests that reload the lobby with Play.Save check that state survives, and the billing test
 * restores PhoneSdk.Billing.paid in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyRuleTests
{
    /// <summary>
    /// One HttpClient serves every upload.
    /// </summary>
    static readonly HttpClient client = new HttpClient();

    static void Upload(string uid, string name, int score, int hero)
    {
        // Only the name is escaped, since it may hold Chinese text. The call blocks until the
        // response arrives and throws on a non-success status.
        string url = Play.Server.Url + "upload?uid=" + uid + "&name=" + Uri.EscapeDataString(name) + "&score=" + score + "&hero=" + hero;
        client.GetAsync(url).GetAwaiter().GetResult().EnsureSuccessStatusCode();
    }

    static void Press(Action<LobbyHUDControl> method) { Host.Press(method); }

    static List<Transform> Rows()
    {
        Transform list = Host.Live<LobbyHUDControl>().paihangPrefabsParent;
        return Enumerable.Range(0, list.childCount).Select(list.GetChild).ToList();
    }

    static string Name(Transform row) { return row.GetChild(2).GetComponent<Text>().text; }

    static string Metres(Transform row) { return row.GetChild(3).GetComponent<Text>().text; }

    static bool Marked(Transform row) { return row.GetChild(4).gameObject.activeSelf; }

    static string RankDigits(Transform row)
    {
        Transform digits = row.GetChild(0);
        // The digits object's own Image is the first digit, and each active child adds one more.
        // Each sprite name's last character is taken as a digit, so a two-digit rank uses the
        // parent and one active child.
        IEnumerable<Image> shown = new[] { digits.GetComponent<Image>() }
            .Concat(Enumerable.Range(0, digits.childCount).Select(digits.GetChild).Where(d => d.gameObject.activeSelf).Select(d => d.GetComponent<Image>()));
        return string.Concat(shown.Select(image => image.sprite.name.Last()));
    }

    static void MoveRight(int steps)
    {
        // Each moveRightUp press moves one hero along, so MoveRight(2) from hero 0 reaches hero 2.
        for (int step = 0; step < steps; step++) Press(l => l.moveRightUp());
    }

    static bool Shown(string name) { return Host.Find(name) != null; }

    [Fact]
    public void BuyingAGoldHeroWithEnoughGoldUnlocksAndChoosesItAndTakesTheGoldAndIsSaved()
    {
        Play.ToLobby();
        GameData.gold = 2000;
        Press(l => l.openPifu());
        // Hero 2 costs exactly 2000 gold. After buying, start replaces buy, and the reload keeps
        // it owned, chosen and shown as Hero2.
        MoveRight(2);
        Press(l => l.buyPifu());

        Assert.Equal(0, GameData.gold);
        Assert.Equal("0", Host.Live<Gold>().goldText.text);
        Assert.True(Host.Live<HeroScript>().start.activeSelf);
        Assert.False(Host.Live<HeroScript>().buy.activeSelf);

        Play.ToLobby(Play.Save);
        Assert.Equal(1, GameData.pifu[2]);
        Assert.Equal(2, GameData.heroID);
        Assert.Equal(0, GameData.gold);
        Assert.True(Shown("Hero2"));
    }

    [Fact]
    public void CollectionRewardPaysWhenTheCountIsFullElseTipsNotEnough()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        // A count of 10 fills the collection. Claiming pays 100, resets the text to 0/10, and
        // shows floating coins for under a second; a second claim tips not enough and pays
        // nothing.
        GameData.shoujiNum[0] = 10;
        Press(l => l.shoujiJiangli());

        Assert.Equal(100, GameData.gold);
        Assert.Equal("金币+100", Play.Tip);
        Assert.Equal("0/10", lobby.shoujiText.text);
        Assert.True(lobby.dianjipiaojinbi.activeSelf);
        Host.Seconds(1);
        Assert.False(lobby.dianjipiaojinbi.activeSelf);

        Press(l => l.shoujiJiangli());
        Assert.Equal("数量不足", Play.Tip);
        Assert.Equal(100, GameData.gold);
    }

    [Fact]
    public void DailySignInGivesThreeHundredGoldOnceWithFlyingCoinsAndIsSaved()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        // The 300 gold lands only after the two-second coin flight. Sign-in swaps kelingqu for
        // mingrilingqu, refuses a second claim, and keeps that state through the reload.
        Press(l => l.lingquJiangli());

        Assert.Equal("金币+300", Play.Tip);
        Assert.False(lobby.kelingqu.activeSelf);
        Assert.True(lobby.mingrilingqu.activeSelf);
        Assert.True(lobby.lingqutexiao1[0].gameObject.activeSelf);
        Host.Seconds(2);
        Assert.Equal(300, GameData.gold);
        Assert.All(lobby.lingqutexiao1, coin => Assert.False(coin.gameObject.activeSelf));

        Press(l => l.lingquJiangli());
        Assert.Equal("不要心急，明日可领取", Play.Tip);
        Assert.Equal(300, GameData.gold);

        lobby = Play.ToLobby(Play.Save);
        Assert.Equal(300, GameData.gold);
        Assert.True(lobby.mingrilingqu.activeSelf);
        Assert.False(lobby.kelingqu.activeSelf);
    }

    [Fact]
    public void LeaderboardShowsTheWorldListWithOwnRowMarkedThenThisPlayersListAndCloses()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        // A random rival at 20 metres and this player at 10 ensure the world list holds both, with
        // the rival ranked higher.
        Upload(Guid.NewGuid().ToString("N"), "对手", 20, 2);
        Upload(MyData.myUid, GameData.myName, 10, 4);
        Press(l => l.openPaihang());
        Host.Seconds(0.2f);

        Assert.True(lobby.paihangPanel.activeSelf);
        Assert.True(lobby.shijie[0].activeSelf);
        List<Transform> rows = Rows();
        // Row digits must read 1, 2, 3 … in row order.
        Assert.Equal(Enumerable.Range(1, rows.Count).Select(rank => rank.ToString()), rows.Select(RankDigits));
        Transform rival = rows.Single(row => Name(row) == "对手");
        Transform own = rows.Single(Marked);
        Assert.Equal("20米", Metres(rival));
        Assert.Equal(GameData.myName, Name(own));
        Assert.Equal("10米", Metres(own));
        Assert.True(rows.IndexOf(rival) < rows.IndexOf(own));
        string ownRank = RankDigits(own);

        // Type 1 is this player's list. Its marked row keeps the same rank and metres, and the
        // rival still appears.
        Press(l => l.setPaihangType(1));
        Host.Seconds(0.2f);
        Assert.True(lobby.wode[0].activeSelf);
        Assert.False(lobby.shijie[0].activeSelf);
        own = Rows().Single(Marked);
        Assert.Equal(ownRank, RankDigits(own));
        Assert.Equal("10米", Metres(own));
        Assert.Contains(Rows(), row => Name(row) == "对手");

        Press(l => l.closePaihang());
        Assert.False(lobby.paihangPanel.activeSelf);
    }

    [Fact]
    public void NicknameDrawnFromTheTablesIsSentAndShownInTheList()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        // Uploading a score and setting rankOK to 1 is what lets setMyName accept a new name.
        Upload(MyData.myUid, GameData.myName, 5, 0);
        GameData.rankOK = 1;
        Press(l => l.openPaihang());
        Host.Seconds(0.2f);
        Press(l => l.suijiName());
        string drawn = lobby.nameTextBg.text;
        // The drawn name is one character from the Xing column followed by the rest from the Ming
        // column.
        Assert.Contains(GameData.Instance.xingObj.dataArray, row => row.Xing == drawn.Substring(0, 1));
        Assert.Contains(GameData.Instance.mingObj.dataArray, row => row.Ming == drawn.Substring(1));

        Press(l => l.setMyName());
        Host.Seconds(0.2f);
        Assert.Equal("修改成功", Play.Tip);
        Assert.Equal(drawn, Name(Rows().Single(Marked)));

        // A fresh lobby lists the drawn name with the 5 metres uploaded under the old one.
        Play.ToLobby();
        Press(l => l.openPaihang());
        Host.Seconds(0.2f);
        Assert.Contains(Rows(), row => Name(row) == drawn && Metres(row) == "5米");
    }

    [Fact]
    public void StartingALevelLoadsTheGuideLevelFirst()
    {
        Play.ToLobby();
        Press(l => l.startGame());
        Host.Seconds(1);

        Assert.Equal("Level_0_00", StandIn.ActiveScene);
        Assert.NotNull(Host.Live<MyPlayer>());
        Assert.Equal(0, GameData.levelID);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void StartGameRefusesWithoutTheAgreementTickWithALockedHeroAndWithALockedLevel()
    {
        LobbyHUDControl lobby = Play.ToLobby();
        // The first openDuihao press makes start refuse for the agreement, and the second press is
        // needed before the next refusals can be reached.
        Press(l => l.openDuihao());
        Press(l => l.startGame());
        Assert.Equal("请先同意用户协议", Play.Tip);
        Press(l => l.openDuihao());

        Press(l => l.openPifu());
        // Choosing locked hero 1 and closing the panel makes start refuse and reopen the hero
        // panel.
        MoveRight(1);
        Press(l => l.closePifu());
        Press(l => l.startGame());
        Assert.Equal("该角色未解锁", Play.Tip);
        Assert.True(lobby.pifuPanel.activeSelf);

        // Back on hero 0, a moveRightUp after closing the panel makes start refuse with the
        // scene-locked tip, and a second later the lobby scene is still active.
        Press(l => l.moveLeftUp());
        Press(l => l.closePifu());
        Press(l => l.moveRightUp());
        Press(l => l.startGame());
        Assert.Equal("场景未解锁", Play.Tip);

        Host.Seconds(1);
        Assert.Equal("LobbyHUD", StandIn.ActiveScene);
    }

    [Fact]
    public void BuyHeroTipsShortOfGoldOpeningTheGoldShopBillsMoneyHeroesAndRefusesHeroOne()
    {
        Play.ToLobby();
        Press(l => l.openPifu());
        // Hero 1 cannot be bought. Hero 2 short of gold opens the gold shop on page0 after 0.6
        // seconds, and hero 3 fails billing while unpaid, leaving only hero 0 owned.
        MoveRight(1);
        Press(l => l.buyPifu());
        Assert.Equal("该角色未解锁", Play.Tip);

        MoveRight(1);
        Press(l => l.buyPifu());
        Assert.Equal("金币不足", Play.Tip);
        Host.Seconds(0.6f);
        Assert.True(Host.Live<Shop>().shopPanel.activeSelf);
        Assert.True(Shown("page0"));

        MoveRight(1);
        Press(l => l.buyPifu());
        Assert.Equal("支付失败", Play.Tip);
        Assert.True(Host.Live<HeroScript>().buy.activeSelf);
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, GameData.pifu);
    }

    [Fact]
    public void SetMyNameRefusesTheSameTypedNameMoreThanSixCharactersNoScoreAndASensitiveWordElseTakesIt()
    {
        Play.ToLobby();
        Press(l => l.openPaihang());
        Host.Seconds(0.2f);
        string name = GameData.myName;
        void Try(string typed, string tip)
        {
            Host.Type("nameText", typed);
            Press(l => l.setMyName());
            Assert.Equal(tip, Play.Tip);
        }

        Try(name, "昵称相同，无法修改");
        Try("一二三四五六七", "最多输入6个字");
        Try("小明", "上传个人成绩后可修改昵称");
        Upload(MyData.myUid, name, 5, 0);
        GameData.rankOK = 1;
        Try("我是管理员", "存在敏感字不能使用，请修改！");
        Host.Seconds(0.2f);
        Assert.Equal(name, GameData.myName);

        Host.Type("nameText", "小明");
        Press(l => l.setMyName());
        Host.Seconds(0.2f);
        Assert.Equal("小明", GameData.myName);
    }

    [Fact]
    public void SignInOpensAgainOnANewDay()
    {
        Play.ToLobby();
        Press(l => l.lingquJiangli());
        Host.Seconds(1);
        // oneTime is set to yesterday in yyyy-MM-dd form and saved, so the reloaded lobby offers
        // sign-in again and a second 300 makes 600.
        GameData.oneTime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        SaveData.save();

        LobbyHUDControl lobby = Play.ToLobby(Play.Save);
        Assert.True(lobby.kelingqu.activeSelf);
        Assert.False(lobby.mingrilingqu.activeSelf);
        Press(l => l.lingquJiangli());
        Host.Seconds(1);
        Assert.Equal(600, GameData.gold);
    }

    [Fact]
    public void SaveDataOpensLevelZeroOnAFirstStartAndMakesThePlayersIdOnceAndKeepsIt()
    {
        Play.ToLobby();
        // A first start unlocks only scene 0 and creates a non-empty uid that the reload keeps
        // unchanged.
        Assert.Equal(new[] { 1, 0, 0 }, GameData.UnLockNewScene);
        string uid = MyData.myUid;
        Assert.NotEmpty(uid);

        Play.ToLobby(Play.Save);
        Assert.Equal(uid, MyData.myUid);
    }

    [Fact]
    public void PaidBillingGivesTheBigGoldPrizeAndTheMoneyHeroesSaved()
    {
        try
        {
            PhoneSdk.Billing.paid = true;
            Play.ToLevel();
            Host.Press<QiangjinbiScript>(q => q.openGold());
            // Three qiangjinbi taps, one second, then buyGold give 36000 gold while billing is
            // paid.
            for (int tap = 0; tap < 3; tap++) Host.Press<QiangjinbiScript>(q => q.qiangjinbi());
            Host.Seconds(1.1f);
            Host.Press<QiangjinbiScript>(q => q.buyGold());
            Assert.Equal(36000, GameData.gold);

            Play.ToLobby(Play.Save);
            Assert.Equal(36000, GameData.gold);
            Press(l => l.openPifu());
            int shown = 0;
            // MoveRight steps by the difference from the last hero shown. Each bought hero becomes
            // the chosen one while the gold stays at 36000, and the reload keeps exactly these
            // owned with hero 8 chosen.
            foreach (int hero in new[] { 3, 4, 5, 7, 8 })
            {
                MoveRight(hero - shown);
                shown = hero;
                Press(l => l.buyPifu());
                Assert.Equal(hero, GameData.heroID);
            }

            Play.ToLobby(Play.Save);
            Assert.Equal(new[] { 1, 0, 0, 1, 1, 1, 0, 1, 1 }, GameData.pifu);
            Assert.Equal(8, GameData.heroID);
            Assert.True(Shown("Hero8"));
        }
        finally
        {
            PhoneSdk.Billing.paid = false;
        }
    }
}
