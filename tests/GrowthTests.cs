/*
 * Covers character growth: companion level-ups and the ten-level plus buttons, greying and the new
 * mark when money runs short, taps that must pay nothing, companion and leader skills bought with
 * diamonds, costume change, and the special attacks those skills enable. Money and diamonds are
 * added straight through GameManager so tests can skip playing for them. Timers that run on the
 * wall clock are waited out with RealWait rather than wait.
 */
using UnityEngine;
using Xunit;

public class GrowthTests
{
    static CharaManager Charas { get { return ScriptManager.charaManagerScript; } }
    static GameManager Game { get { return ScriptManager.gameManagerScript; } }
    static SkillManager Skills { get { return ScriptManager.skillManagerScript; } }
    static SpecialAttackManager Special { get { return ScriptManager.specialAttackManagerScript; } }

    [Fact]
    public void TwoLevelUpTapsOrALongPressShowThePlusButtonsThatBuyTenLevels()
    {
        var play = Play.Fresh().FinishTutorial();
        Game.AddNowMoney(10000);
        // The first tap raises companion 1 to level 1. The plus buttons stay hidden after only one
        // tap.
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick");
        Assert.Null(Host.Find("ButtonPlusBg"));
        // The plus command is ignored while its buttons are hidden, so the level stays 1.
        play.Do("click Button TapLvUpPlus1");
        Assert.Equal(1, Charas.GetCharaLv(1));
        play.Do("click Button TapPointerClick");
        Assert.Equal(2, Charas.GetCharaLv(1));
        decimal money = Game.GetNowMoney();
        // NumberStyles.Number lets the shown cost be parsed with its thousands separators.
        decimal plus = decimal.Parse(play.Screen("Canvas/MenuGrp/NakamaMenu(Clone)/Content/NakamaNode(Clone)/Button/ButtonPlusBg/CostPlus1"), System.Globalization.NumberStyles.Number);
        play.Do("click Button TapLvUpPlus1");
        // The plus button buys ten levels at once (2 to 12) and charges exactly the cost it shows.
        Assert.Equal(12, Charas.GetCharaLv(1));
        Assert.Equal(money - plus, Game.GetNowMoney());
        // Holding the pointer down for one second on the second companion also shows its plus
        // buttons.
        play.Do("click Button#2 TapPointerDown", "wait 1");
        Assert.True(play.Get<NakamaButton>("Button#2").buttonPlusBg.activeSelf);
        // The click that ends the long press leaves companion 2 at level 0.
        play.Do("click Button#2 TapPointerClick");
        Assert.Equal(0, Charas.GetCharaLv(2));
    }

    [Fact]
    public void LevelUpIsGreyedAndTheNewMarkOffWhileMoneyIsShort()
    {
        var play = Play.Fresh().FinishTutorial();
        Assert.True(play.Get<MainIconNewMark>("Icon2").image.enabled);
        play.Do("click Icon2 ButtonTap");
        Assert.False(play.Get<NakamaButton>("Button").buttonGray.enabled);
        // Adding the negative of the current money brings it to exactly zero. The wait lets the
        // button and icon refresh.
        Game.AddNowMoney(-Game.GetNowMoney());
        play.Do("wait 0.1");
        Assert.True(play.Get<NakamaButton>("Button").buttonGray.enabled);
        Assert.False(play.Get<MainIconNewMark>("Icon2").image.enabled);
    }

    [Fact]
    public void ATouchOnAGreyedOrHiddenButtonPaysNothing()
    {
        var play = Play.Fresh().FinishTutorial();
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick");
        decimal money = Game.GetNowMoney();
        // The test depends on companion 2 costing more than the money held; otherwise the refusal
        // below would not apply.
        Assert.True(Charas.GetBuyCostList(2) > money);
        play.Do("click Button#2 TapPointerClick");
        Assert.Equal("足りません", play.Screen("Canvas/NotBuyText(Clone)"));
        Assert.Equal(0, Charas.GetCharaLv(2));
        Assert.Equal(money, Game.GetNowMoney());
        // Claiming an unreached mission and tapping CRITICAL before its skill is bought must both
        // change nothing.
        play.Do("click Icon3 ButtonTap", "click Button#5 Tap", "click SpecialAttackManager TapButton CRITICAL", "wait 1");
        Assert.Equal(0, ScriptManager.missionManagerScript.GetLv(4));
        Assert.Equal(0, Game.GetNowDiamond());
        Assert.Equal(0, Special.GetSpecialAttackNum());
    }

    [Fact]
    public void CompanionSkillUnlocksWithDiamondsOnceTheLimitLevelIsReached()
    {
        var play = Play.Fresh().FinishTutorial();
        Game.AddNowMoney(10000);
        // At level 1 the skill button shows the limit level, 5, and stays greyed.
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick", "click Button TapCharaDetail");
        var window = play.Get<CharaDetailWindow>("NakamaDetailWindow(Clone)");
        Assert.Equal("加藤Lv5", window.buttonText1.text);
        Assert.True(window.buttonGray1.enabled);
        // Two more taps bring companion 1 to level 3, then the plus buy brings it to 13, past the
        // limit level.
        play.Do("click IconManager DeleteWindow", "click Button TapPointerClick", "click Button TapPointerClick", "click Button TapLvUpPlus1", "click Button TapCharaDetail");
        window = play.Get<CharaDetailWindow>("NakamaDetailWindow(Clone)");
        Assert.Equal("解除する", window.buttonText1.text);
        // Past the limit the button offers the unlock but stays grey with zero diamonds, until 10
        // are added.
        Assert.True(window.buttonGray1.enabled);
        Game.AddNowDiamond(10);
        play.Do("wait 0.1");
        Assert.False(window.buttonGray1.enabled);
        decimal str = Charas.GetPlayerSumStr();
        play.Do("click NakamaDetailWindow(Clone) TapSkillButton1");
        Assert.Equal(1, Skills.GetNakamaSkillLv(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP));
        // The unlock costs 5 diamonds (10 to 5) and raises total strength. The button then offers
        // level-ups.
        Assert.Equal(5, Game.GetNowDiamond());
        Assert.True(Charas.GetPlayerSumStr() > str);
        Assert.Equal("レベルアップ", window.buttonText1.text);
        play.Do("click IconManager DeleteWindow");
        // Three AddSuitCount(1) calls and 10.5 seconds leave companion 1 dead, as the assert
        // checks. A dead companion's skill button is greyed even with 105 diamonds.
        for (int i = 0; i < 3; i++) Charas.AddSuitCount(1);
        Game.AddNowDiamond(100);
        play.Do("wait 10.5", "click Button TapCharaDetail");
        Assert.True(Charas.GetIsDie(1));
        Assert.True(play.Get<CharaDetailWindow>("NakamaDetailWindow(Clone)").buttonGray1.enabled);
        play.Do("click NakamaDetailWindow(Clone) TapSkillButton1");
        Assert.Equal(1, Skills.GetNakamaSkillLv(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP));
    }

    [Fact]
    public void AnOwnedCostumeCanBeChangedInTheLeaderDetail()
    {
        var play = Play.Fresh().FinishTutorial();
        play.Do("click Icon1 ButtonTap", "click Button TapCharaDetail");
        Assert.Null(Host.Find("CostumeChangeButton"));
        play.Do("click IconManager DeleteWindow");
        Charas.OnIsBuyCostume(0);
        play.Do("click Button TapCharaDetail");
        Assert.NotNull(Host.Find("CostumeChangeButton"));
        play.Do("click ReaderDetailWindow(Clone) TapCostumeChangeButton");
        Assert.True(Charas.GetCostumeChange(0));
        Assert.Equal("Xガン改", play.Screen("Canvas/ReaderDetailWindow(Clone)/Weapon"));
    }

    [Fact]
    public void AReaderSkillBoughtWithDiamondsTurnsOnItsSpecialAttackButton()
    {
        var play = Play.Fresh().FinishTutorial();
        // 5 diamonds is exactly the price of the first leader skill, leaving 0 after the buy.
        Game.AddNowDiamond(5);
        play.Do("click Icon1 ButtonTap");
        Assert.False(Special.button[0].enabled);
        Assert.Equal("解除する", play.Screen("Canvas/MenuGrp/ReaderMenu(Clone)/Content/SkillNode(Clone)/Button/ButtonText"));
        play.Do("click Button#2 Tap", "wait 0.1");
        Assert.Equal(1, Skills.GetReaderSkillLv(0));
        Assert.Equal(0, Game.GetNowDiamond());
        Assert.Equal("Lv.1", play.Screen("Canvas/MenuGrp/ReaderMenu(Clone)/Content/SkillNode(Clone)/Button/Lv"));
        // Each leader skill turns on its own special-attack button, so only button 0 is enabled.
        Assert.True(Special.button[0].enabled);
        Assert.False(Special.button[1].enabled);
    }

    [Fact]
    public void SpecialAttackRaisesItsRateForItsTimeThenCoolsDown()
    {
        var play = Play.Fresh().FinishTutorial();
        Game.AddNowDiamond(5);
        play.Do("click Icon1 ButtonTap", "click Button#2 Tap", "click Icon1 ButtonTap");
        decimal str = Charas.GetPlayerSumStr();
        // STR_UP sets the attack rate to 0.5, raises strength, logs its start and spawns the
        // cut-in and effect objects.
        play.Do("click SpecialAttackManager TapButton STR_UP", "wait 0.1");
        Assert.Equal(0.5f, Special.GetNowRate(RATE_TYPE.ATTACK_POWER));
        Assert.True(Charas.GetPlayerSumStr() > str);
        Assert.True(play.Logged("チーム士気高揚を発動しました"));
        Assert.NotNull(GameObject.Find("CutIn(Clone)"));
        Assert.NotNull(GameObject.Find("Effect_SKILL01(Clone)"));
        play.Do("click SpecialAttackManager TapButton STR_UP");
        // A second tap while the attack is active does not count again.
        Assert.Equal(1, Special.GetSpecialAttackNum());
        // After 4.2 real seconds the effect has ended but the attack cannot be used yet. After 9.2
        // seconds in all it can, so the cooldown ends between those two points.
        play.RealWait(4.2f);
        Assert.Equal(0f, Special.GetNowRate(RATE_TYPE.ATTACK_POWER));
        Assert.True(play.Logged("チーム士気高揚の効果がきれました"));
        Assert.False(play.Logged("チーム士気高揚が使えるようになりました"));
        play.RealWait(5f);
        Assert.True(play.Logged("チーム士気高揚が使えるようになりました"));
    }

    [Fact]
    public void TheAllOutAttackDealsTheReaderSkill5StrengthAtOnce()
    {
        var play = Play.Fresh().FinishTutorial();
        Game.AddNowMoney(100000);
        Game.AddNowDiamond(5);
        play.Do("click Icon1 ButtonTap", "click Button TapPointerClick", "click Button TapPointerClick", "click Button TapLvUpPlus1", "click Button TapLvUpPlus1");
        // Two taps and two ten-level buys add 22 to the leader's level, giving 23.
        Assert.Equal(23, Charas.GetCharaLv(0));
        // Button#6 spends the 5 diamonds on the fifth leader skill, which enables
        // JET_STREAM_ATTACK.
        play.Do("click Button#6 Tap", "click Icon1 ButtonTap");
        decimal life = ScriptManager.enemyManagerScript.GetNowEnemyLife();
        decimal strength = Charas.GetReaderSkill5Str();
        play.Do("click SpecialAttackManager TapButton JET_STREAM_ATTACK");
        // The attack takes exactly GetReaderSkill5Str from the enemy's life in one step.
        Assert.Equal(life - strength, ScriptManager.enemyManagerScript.GetNowEnemyLife());
        Assert.True(play.Logged("一斉攻撃を発動しました"));
        // The attack's exec manager at index 4 is still running right after the hit.
        Assert.False(Special.attackExecManagerScript[4].IsFinish());
    }

    [Fact]
    public void TheMoneyUpAttackDoublesEnemyMoneyAndKeepsItsEffectUntilItEnds()
    {
        var play = Play.Fresh().FinishTutorial();
        Game.AddNowMoney(100000);
        Game.AddNowDiamond(5);
        play.Do("click Icon1 ButtonTap", "click Button TapPointerClick", "click Button TapPointerClick", "click Button TapLvUpPlus1", "click Button TapLvUpPlus1", "click Button#5 Tap", "click Icon1 ButtonTap");
        play.Do("click SpecialAttackManager TapButton MONEY_UP", "wait 0.1");
        // Here GetNowRate takes the attack type cast to int, not a RATE_TYPE.
        Assert.Equal(2f, Special.GetNowRate((int)SpecialAttackManager.SPECIAL_ATTACK_TYPE.MONEY_UP));
        decimal money = Game.GetNowMoney();
        decimal life = ScriptManager.enemyManagerScript.GetNowMaxEnemyLife();
        play.Defeat();
        // A defeat normally pays the enemy's max life. With the rate at 2, a max life of 100 pays
        // 200.
        Assert.Equal(money + life * 2, Game.GetNowMoney());
        Assert.NotNull(GameObject.Find("Effect_SKILL04(Clone)"));
        play.RealWait(4.2f);
        Assert.True(play.Logged("荒稼ぎの効果がきれました"));
        // When the effect ends, its log line appears and its effect object is removed.
        Assert.Null(GameObject.Find("Effect_SKILL04(Clone)"));
    }
}
