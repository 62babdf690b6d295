/*
 * Plays whole sessions through Host commands and checks the log, ads, links, sound, reminders,
 * windows and name input they produce. Each test starts from Play.Fresh(), mostly finishes the
 * tutorial, sends commands with Do, and reads results through ScriptManager's script fields,
 * screen lines or console output caught by Printed. A test that sends quit and then Restart checks
 * what outlived the session: Host's quit broadcasts OnApplicationQuit and saves PlayerPrefs before
 * the next start.
 */
using System;
using System.IO;
using Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AroundTests
{
    static GameManager Game { get { return ScriptManager.gameManagerScript; } }
    static LogManager Log { get { return ScriptManager.logManagerScript; } }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs, so that OpenURL, Debug.Log and
    /// share lines, which all reach the console, can be searched; finally restores the old writer
    /// even when the action throws, else later tests would print into this one.
    /// </summary>
    static string Printed(Action action)
    {
        var writer = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }

    [Fact]
    public void BattleLogShowsEachLineInItsColourKeepsTheLast100AndSurvivesARestart()
    {
        var play = Play.Fresh().FinishTutorial();
        Log.CreateInformation("first", LogManager.LOG_COLOR.RED);
        play.Do("wait 0.1");
        // Child 0 is a line the game logs by itself, so the test's own red line is child 1.
        Text line = GameObject.Find("BattleContent").transform.GetChild(0).GetComponent<BattleLogNode>().logText;
        Assert.Equal("最大ダメージを更新した", line.text);
        Text red = GameObject.Find("BattleContent").transform.GetChild(1).GetComponent<BattleLogNode>().logText;
        Assert.Equal("first", red.text);
        Assert.Equal(Log.logColor[3], red.color);
        // The game's line, first and these 99 make 101, and only 100 children remain: the oldest
        // is dropped, so first moves to child 0 and line98 to child 99.
        for (int i = 0; i < 99; i++) Log.CreateInformation("line" + i, LogManager.LOG_COLOR.GREEN);
        play.Do("wait 0.1");
        Assert.Equal(100, GameObject.Find("BattleContent").transform.childCount);
        Assert.Equal("first", GameObject.Find("BattleContent").transform.GetChild(0).GetComponent<BattleLogNode>().logText.text);
        Assert.Equal("line98", GameObject.Find("BattleContent").transform.GetChild(99).GetComponent<BattleLogNode>().logText.text);
        // After quit and restart the same lines come back with their colours; RED is expected as
        // logColor entry 3 and GREEN as entry 1.
        play = play.Do("quit").Restart().Do("wait 0.1");
        Assert.Equal("first", GameObject.Find("BattleContent").transform.GetChild(0).GetComponent<BattleLogNode>().logText.text);
        Assert.Equal(Log.logColor[1], GameObject.Find("BattleContent").transform.GetChild(99).GetComponent<BattleLogNode>().logText.color);
    }

    [Fact]
    public void TheMainAdGivesDiamondsOrAMoneyBoostThatMultipliesEnemyMoney()
    {
        var play = Play.Fresh(seed: 3).FinishTutorial();
        // The ad pays either diamonds or the money boost, so each watch is repeated up to 10 times
        // until the wanted one arrives; Advertisement.Show reports every video finished.
        for (int i = 0; i < 10 && Game.GetNowDiamond() == 0; i++) play.Do("click IconAd ButtonTap", "click Yes TapYes", "wait 1");
        Assert.Equal(3, Game.GetNowDiamond());
        var boost = GameObject.Find("AdMoneyExecManager").GetComponent<AttackExecManager>();
        for (int i = 0; i < 10 && boost.IsFinish(); i++) play.Do("click IconAd ButtonTap", "click Yes TapYes", "wait 1");
        Assert.False(boost.IsFinish());
        Assert.Equal(60f, boost.GetTime());
        Assert.Equal("01m00s", play.Screen("Canvas/LogStatusText/MoneyUpText2"));
        Assert.True(Game.GetSumAdNum() >= 2);
        decimal money = Game.GetNowMoney();
        decimal life = ScriptManager.enemyManagerScript.GetNowMaxEnemyLife();
        // While the boost runs, the defeat is expected to pay exactly twice the enemy's maximum
        // life.
        play.Defeat();
        Assert.Equal(money + life * 2, Game.GetNowMoney());
    }

    [Fact]
    public void ReviewOpensTheStoreOnceAndShareTweetsAndBothPayDiamonds()
    {
        var play = Play.Fresh().FinishTutorial();
        // With snsBossTiming at 0 the test expects the review window right after the next kill.
        ScriptManager.enemyManagerScript.snsBossTiming = 0;
        GameObject enemy = ScriptManager.enemyManagerScript.GetEnemyPrefabData();
        while (!enemy.GetComponent<Enemy>().GetIsDelete()) play.Do("tap");
        string printed = Printed(() => play.Do("click Yes YesReviewTap", "wait 1"));
        Assert.Contains("OpenURL: " + Game.GetAndroidStoreUrl(), printed);
        // Review pays 5 diamonds; the second kill brings the share window instead, whose Yes pays
        // 5 more, for 10.
        Assert.Equal(5, Game.GetNowDiamond());
        enemy = ScriptManager.enemyManagerScript.GetEnemyPrefabData();
        while (!enemy.GetComponent<Enemy>().GetIsDelete()) play.Do("tap");
        Assert.Null(GameObject.Find("reviewBossWindow(Clone)"));
        printed = Printed(() => play.Do("click Yes YesTwitterBossTap", "wait 1"));
        Assert.Contains("Tweet: ", printed);
        Assert.Contains(Game.GetHashTagText(), printed);
        Assert.Equal(10, Game.GetNowDiamond());
        Assert.Equal(1, Game.GetTwitterNum());
    }

    [Fact]
    public void TermsPrivacyPaymentAndMailLinksOpenTheirAddresses()
    {
        var play = Play.Fresh().FinishTutorial().Do("click Icon5 ButtonTap");
        // Icon5 opens the menu with the four link buttons; Application.OpenURL prints each address
        // to the console, where it is checked.
        string printed = Printed(() => play.Do("click Terms TOSTap", "click Privacy PrivacyTap", "click Kessai KessaiTap", "click Mail MailTap"));
        Assert.Contains("OpenURL: http://www.publisher.example/jp/appsterm.html", printed);
        Assert.Contains("OpenURL: http://www.publisher.example/jp/privacy.html", printed);
        Assert.Contains("OpenURL: http://publisher.example/apps/gantzotbr/trade/", printed);
        Assert.Contains("OpenURL: mailto:" + Game.GetEmailAddress() + "?subject=", printed);
    }

    [Fact]
    public void SoundOffIsSavedAndMutesTheNextStart()
    {
        var play = Play.Fresh().FinishTutorial();
        Assert.True(ScriptManager.soundManagerScript.GetIsPlayingBgm());
        // Click hands the word false to SetIsSound as its string argument; quit then saves the
        // setting.
        play.Do("click GameManager SetIsSound false", "quit");
        play = play.Restart();
        Assert.False(Game.GetIsSound());
        // At the next start the sources are muted, and AudioSource.Play on a muted source leaves
        // isPlaying false.
        Assert.False(ScriptManager.soundManagerScript.GetIsPlayingBgm());
        Assert.True(ScriptManager.soundManagerScript.seSource.mute);
    }

    [Fact]
    public void APauseSchedulesAReminderThatAResumeCancelsUnlessNotificationsAreOff()
    {
        var play = Play.Fresh().FinishTutorial();
        // pause broadcasts OnApplicationPause(true) and schedules one reminder; resume broadcasts
        // false and the list is emptied again.
        play.Do("pause");
        Assert.Single(LocalNotifications.Scheduled);
        play.Do("resume");
        Assert.Empty(LocalNotifications.Scheduled);
        play.Do("click GameManager SetIsPush false", "pause");
        Assert.Empty(LocalNotifications.Scheduled);
        // The push setting outlives the restart, so a pause there schedules nothing.
        play = play.Do("resume", "quit").Restart().Do("pause");
        Assert.Empty(LocalNotifications.Scheduled);
    }

    [Fact]
    public void BackKeyClosesTheWindowAndAsksToQuit()
    {
        var play = Play.Fresh().FinishTutorial();
        // Escape closes the open NakamaMenu and brings up the quit question rather than quitting.
        play.Do("click Icon2 ButtonTap", "key escape");
        Assert.Null(GameObject.Find("NakamaMenu(Clone)"));
        Assert.Equal("アプリを終了しますか？", play.Screen("Canvas/BackKeyPanel/Message"));
        play.Do("click BackKeyPanel TapReturn");
        Assert.Null(GameObject.Find("BackKeyPanel"));
        Assert.False(play.Host.Quit);
        // TapEnd reaches Application.Quit, whose flag the Frame after this click turns into
        // DoQuit, so Quit is true when Do returns.
        play.Do("key escape", "click BackKeyPanel TapEnd");
        Assert.True(play.Host.Quit);
    }

    [Fact]
    public void HelpPagesTurnByTapAndSwipeAndTheLastRemovesThem()
    {
        var play = Play.Fresh().FinishTutorial().Do("click Icon6 ButtonTap", "wait 0.1");
        var pages = GameObject.Find("StatusMenu(Clone)");
        // Pages are 640 wide: a tap moves one page left to -640, a swipe to the right moves back
        // to 0.
        play.Do("tap 300 600", "wait 2");
        Assert.Equal(-640f, pages.transform.localPosition.x);
        play.Do("swipe 200 600 500 600", "wait 2");
        Assert.Equal(0f, pages.transform.localPosition.x);
        play.Do("swipe 500 600 200 600", "wait 2").Drag(200, 400, 600, 8).Do("wait 2");
        Assert.Equal(0f, pages.transform.localPosition.x);
        // Two more taps reach the third page at -1280, and a tap there removes the pages.
        play.Do("tap 300 600", "wait 2", "tap 300 600", "wait 2");
        Assert.Equal(-1280f, pages.transform.localPosition.x);
        play.Do("tap 300 600", "wait 2");
        Assert.Null(GameObject.Find("StatusMenu(Clone)"));
    }

    [Fact]
    public void PositionFilesPlaceAnObjectBySpriteName()
    {
        Play.Fresh();
        var positions = GameObject.Find("PositionManager").GetComponent<PositionManager>();
        GameObject chara = GameObject.Find("Chara1");
        chara.GetComponent<SpriteRenderer>().sprite = new Sprite("EnemyMark");
        // A sprite named EnemyMark has an entry for index 1 in position_main placing it at (24,
        // 300, 0); vectors are compared as strings, so only their printed form must match.
        Assert.True(positions.GetPosition(chara, "position_main", 1));
        Assert.Equal(new Vector3(24, 300, 0).ToString(), chara.transform.position.ToString());
        Assert.Equal(new Vector3(-200, -100, 0).ToString(), positions.GetPosition("Chara0", "position_main").ToString());
        Assert.Equal(new Vector3(0, 0, 0).ToString(), positions.GetPosition("Chara0", "position_other").ToString());
        chara.GetComponent<SpriteRenderer>().sprite = new Sprite("Unknown");
        Assert.False(positions.GetPosition(chara, "position_main"));
    }

    [Fact]
    public void ATypedNameIsFixedByItsButtonWhileAnEmptyFieldKeepsIt()
    {
        var play = Play.Fresh().FinishTutorial();
        // A first Tap on the empty field keeps the button shown.
        play.Do("click NameInput Tap");
        Assert.Contains("Canvas/NameInput: [button]", play.Host.Screen());
        // TypeText falls back to the child named Text; the next Tap fixes that name and the button
        // leaves the screen.
        play.Do("type NameInput 玄野", "click NameInput Tap");
        Assert.Equal("玄野", play.Screen("Canvas/NameInput/Text"));
        Assert.DoesNotContain("Canvas/NameInput: [button]", play.Host.Screen());
    }
}
