/*
 * Drives battles through Host commands and checks tap damage, enemy order, boss timers,
 * companions, suits, the GantzRoom menu and rebirth. Each test starts from
 * Play.Fresh().FinishTutorial(), then moves the game on with Do, Defeat and DefeatUntil and reads
 * results from ScriptManager's scripts, screen lines and logged lines. A wait command runs
 * Math.Round(seconds × 30) frames in Host, so wait 10.5 runs 315 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static EnemyManager Enemies { get { return ScriptManager.enemyManagerScript; } }
    static CharaManager Charas { get { return ScriptManager.charaManagerScript; } }
    static GameManager Game { get { return ScriptManager.gameManagerScript; } }

    [Fact]
    public void TapDealsLeaderOrCriticalStrengthButNotOnTheIconBarAndPointsAreShownAndLogged()
    {
        var play = Play.Fresh().FinishTutorial();
        decimal life = Enemies.GetNowEnemyLife();
        // Point 320, 50 is on the icon bar near the bottom, so the tap must not hurt the enemy; a
        // bare tap goes to Host.EnemyPoint.
        play.Do("tap 320 50");
        Assert.Equal(life, Enemies.GetNowEnemyLife());
        play.Do("tap");
        decimal damage = life - Enemies.GetNowEnemyLife();
        // A tap deals either the normal or the critical sum, so either difference passes.
        Assert.True(damage == Charas.GetPlayerSumStr() || damage == Charas.GetPlayerCriticalSumStr());
        GameObject enemy = Enemies.GetEnemyPrefabData();
        while (!enemy.GetComponent<Enemy>().GetIsDelete()) play.Do("tap");
        Assert.Equal("+10点", play.Screen("Canvas/PointText(Clone)"));
        play.DefeatUntil(() => Game.GetNowPoint() >= 100);
        Assert.True(play.Logged("TOTAL100点突破"));
    }

    [Fact]
    public void AfterFiveNormalEnemiesAMiddleBossComesAndItsTimeoutSendsTheStageBack()
    {
        var play = Play.Fresh().FinishTutorial();
        // Five normal enemies come first, so the middle boss is stage 6.
        play.DefeatUntil(() => Enemies.GetEnemyType() != EnemyManager.ENEMY_TYPE.NORMAL);
        Assert.Equal(EnemyManager.ENEMY_TYPE.MIDDLE_BOSS, Enemies.GetEnemyType());
        Assert.Equal("6", play.Screen("Canvas/StageNumText"));
        Assert.Equal("MarkBossNow", GameObject.Find("Mark5").GetComponent<UnityEngine.UI.Image>().sprite.name);
        play.Do("wait 20");
        // The boss has 30 seconds: with, say, 20.03 counted, 30 − 20.03 = 9.97 truncates to 9 and
        // shows as 09s.
        Assert.Equal(((int)(30 - Enemies.GetBossCount())).ToString("00") + "s", play.Screen("Canvas/EnemyDataGrp/BossSecond/BossTimeText"));
        // By 31 seconds the boss has timed out; an ad offer may appear and is declined, and the
        // stage falls back to 1.
        play.Do("wait 11");
        if (GameObject.Find("AdsBossWindow(Clone)") != null) play.Do("click No TapNoBossBattle", "wait 1");
        Assert.Equal(EnemyManager.ENEMY_TYPE.NORMAL, Enemies.GetEnemyType());
        Assert.Equal("1", play.Screen("Canvas/StageNumText"));
    }

    [Fact]
    public void BossAdWindowWatchedGivesTheBossItsTimeAgain()
    {
        var play = Play.Fresh().FinishTutorial();
        // The ad offer does not follow every timeout, so up to five bosses are reached and left to
        // run out.
        for (int i = 0; i < 5 && GameObject.Find("AdsBossWindow(Clone)") == null; i++)
        {
            play.DefeatUntil(() => Enemies.GetEnemyType() != EnemyManager.ENEMY_TYPE.NORMAL).Do("wait 31");
        }
        Assert.NotNull(GameObject.Find("AdsBossWindow(Clone)"));
        play.Do("click Yes TapYes", "wait 1");
        Assert.Null(GameObject.Find("AdsBossWindow(Clone)"));
        Assert.Equal(EnemyManager.ENEMY_TYPE.MIDDLE_BOSS, Enemies.GetEnemyType());
        // Watching restarts the boss clock, so under 2 seconds are counted after the 1 second
        // wait.
        Assert.True(Enemies.GetBossCount() < 2f);
    }

    [Fact]
    public void EveryTenthBossIsAGreatBossThatPaysDiamonds()
    {
        var play = Play.Fresh().FinishTutorial();
        play.DefeatUntil(() => Enemies.GetEnemyType() == EnemyManager.ENEMY_TYPE.GREAT_BOSS);
        // With a boss every sixth stage the tenth is stage 60, which the test expects as stageLv
        // 59.
        Assert.Equal(59, Enemies.stageLv);
        ScriptManager.skillManagerScript.AddNakamaSkillLv(SkillManager.SKILL_TYPE.BOSS_POINT_UP);
        long points = Game.GetNowPoint();
        play.Defeat();
        // One level of BOSS_POINT_UP makes this boss pay 60 points, besides 5 diamonds.
        Assert.Equal(points + 60, Game.GetNowPoint());
        Assert.Equal(5, Game.GetNowDiamond());
        Assert.Equal("大阪・道頓堀", play.Screen("Canvas/StageEffect(Clone)/UI_effect_stage02/StageName"));
    }

    [Fact]
    public void AnEnemyFellByOneTapIsCountedAsAOneKill()
    {
        var play = Play.Fresh().FinishTutorial();
        Game.AddNowMoney(1000000);
        // The million buys leader levels in the Icon1 menu, expected to make one tap enough to
        // kill.
        play.Do("click Icon1 ButtonTap", "click Button TapPointerClick", "click Button TapPointerClick", "click Button TapLvUpPlus2", "click Icon1 ButtonTap");
        Assert.Equal(0, Enemies.GetOneKillNum());
        play.Do("tap");
        Assert.True(Enemies.GetEnemyPrefabData().GetComponent<Enemy>().GetIsDelete());
        Assert.Equal(1, Enemies.GetOneKillNum());
    }

    [Fact]
    public void CompanionsAttackOnTheirOwnAndDefeatTheEnemy()
    {
        var play = Play.Fresh().FinishTutorial();
        // Icon2's Button hires the companion at index 1; the second Icon2 click closes the menu.
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick", "click Icon2 ButtonTap");
        decimal life = Enemies.GetNowEnemyLife();
        play.Do("wait 3");
        // In 3 seconds the companion strikes exactly once; by 11 seconds two enemies have fallen,
        // taking stage 1 to 3.
        Assert.Equal(life - Charas.GetNakamaSumStr(1), Enemies.GetNowEnemyLife());
        play.Do("wait 8");
        Assert.Equal("3", play.Screen("Canvas/StageNumText"));
    }

    [Fact]
    public void ABrokenSuitFlagsDeathAndTheCompanionDiesThenItsDeathSkillEnds()
    {
        var play = Play.Fresh().FinishTutorial();
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick", "click Icon2 ButtonTap");
        // Two suit hits leave the companion safe; the third flags its death.
        Charas.AddSuitCount(1);
        Charas.AddSuitCount(1);
        Assert.False(Charas.GetDeathFlag(1));
        Charas.AddSuitCount(1);
        Assert.True(Charas.GetDeathFlag(1));
        // 315 frames let the flagged death land with its cut-in and death skill; 15 more seconds
        // end the skill.
        play.Do("wait 10.5");
        Assert.True(Charas.GetIsDie(1));
        Assert.True(play.Logged("加藤がやられた"));
        Assert.True(play.Logged("デススキル：攻撃速度UPが発動しました"));
        Assert.NotNull(GameObject.Find("DeathCutIn(Clone)"));
        play.Do("wait 15");
        Assert.True(play.Logged("デススキル：攻撃速度UPが解除されました"));
    }

    [Fact]
    public void SuitTimerThatRanOutWhileClosedResetsTheSuitsOnTheNextStartAndRunsAgain()
    {
        var play = Play.Fresh().FinishTutorial().Do("quit");
        // Quit has already saved, so the key is changed afterwards and written by Save, as
        // PlayerPrefs keep changes in memory until then; a start time of 0 makes the timer run out
        // by the restart.
        PlayerPrefs.SetString("SuitExecManagerstartTime", "0");
        PlayerPrefs.Save();
        play = play.Restart().Do("wait 0.1");
        Assert.True(play.Logged("スーツの耐久度がリセットされました"));
        Assert.False(play.Get<ExecManager>("SuitExecManager").IsFinish());
    }

    [Fact]
    public void GantzRoomRevivesADeadCompanionFor100Points()
    {
        var play = Play.Fresh().FinishTutorial();
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick", "click Icon2 ButtonTap");
        for (int i = 0; i < 3; i++) Charas.AddSuitCount(1);
        // Three hits and 10.5 seconds kill the companion, then kills gather the 100 points the
        // revival costs.
        play.Do("wait 10.5").DefeatUntil(() => Game.GetNowPoint() >= 100);
        play.Do("click Icon4 ButtonTap", "click GantzRoomMenu(Clone) TapRevivalButton", "wait 1", "click GantzRoomMenu(Clone) TapRightArrow", "wait 1");
        Assert.Equal("加藤", play.Screen("Canvas/GantzRoomMenu(Clone)/CharaName"));
        play.Do("click GantzRoomMenu(Clone) TapDecisionButton");
        Assert.False(Charas.GetIsDie(1));
        Assert.Equal(0, Game.GetNowPoint());
        Assert.True(play.Logged("加藤をメモリーから再生した"));
    }

    [Fact]
    public void GantzRoomUpgradesAWeaponButNotForAnAbsentCharacterOrWithoutPoints()
    {
        var play = Play.Fresh().FinishTutorial().DefeatUntil(() => Game.GetNowPoint() >= 100);
        // After the drag the page shows the companion, who is not hired, so the upgrade is refused
        // and the 100 points stay.
        play.Do("click Icon4 ButtonTap", "click GantzRoomMenu(Clone) TapWeaponButton", "wait 1").Drag(500, 300, 600, 8).Do("wait 0.5");
        Assert.Equal("加藤", play.Screen("Canvas/GantzRoomMenu(Clone)/CharaName"));
        play.Do("click GantzRoomMenu(Clone) TapDecisionButton");
        Assert.Equal("足りません", play.Screen("Canvas/NotBuyText(Clone)"));
        Assert.Equal(100, Game.GetNowPoint());
        // The left arrow returns to the leader at index 0, whose weapon reaches level 2 for all
        // 100 points; a second try with 0 points is refused.
        play.Do("wait 1", "click GantzRoomMenu(Clone) TapLeftArrow", "wait 0.5", "click GantzRoomMenu(Clone) TapDecisionButton");
        Assert.Equal(2, Charas.GetWeaponLv(0));
        Assert.Equal("Xガン+1", play.Screen("Canvas/WeaponLvUpEffect(Clone)/WeaponName"));
        Assert.Equal(0, Game.GetNowPoint());
        play.Do("wait 2", "click GantzRoomMenu(Clone) TapDecisionButton");
        Assert.Equal("足りません", play.Screen("Canvas/NotBuyText(Clone)"));
        Assert.Equal(2, Charas.GetWeaponLv(0));
    }

    [Fact]
    public void RebirthResetsLevelsStageAndMoneyAndPaysDiamondsByStageButKeepsReaderSkills()
    {
        var play = Play.Fresh().FinishTutorial().DefeatUntil(() => Game.GetNowPoint() >= 100);
        Game.AddNowMoney(10000);
        Game.AddNowDiamond(5);
        // Button#3 is the third active object named Button, as Host.Find counts, here the reader
        // skill's button.
        play.Do("click Icon1 ButtonTap", "click Button TapPointerClick", "click Button TapPointerClick", "click Button TapLvUpPlus1", "click Button#3 Tap");
        Assert.Equal(1, ScriptManager.skillManagerScript.GetReaderSkillLv(1));
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick", "click Icon2 ButtonTap");
        play.Do("click Icon4 ButtonTap", "click GantzRoomMenu(Clone) TapTenseiButton", "wait 1");
        // The diamonds the rebirth will pay, read before deciding; afterwards the count must equal
        // them.
        int shown = int.Parse(play.Screen("Canvas/GantzRoomMenu(Clone)/DiaNum3"));
        Assert.True(shown > 0);
        play.Do("click GantzRoomMenu(Clone) TapDecisionButton", "wait 1");
        Assert.Equal(0, Enemies.stageLv);
        Assert.Equal(0, Charas.GetCharaLv(1));
        Assert.Equal(0m, Game.GetNowMoney());
        Assert.Equal(shown, Game.GetNowDiamond());
        Assert.Equal(1, Game.GetTenseiNum());
        play.Do("click Icon1 ButtonTap");
        // The reader skill survives rebirth, so its button still offers a level-up.
        Assert.Equal("レベルアップ", play.Get<SkillButton>("Button#3").btnText.text);
    }
}
