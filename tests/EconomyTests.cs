/*
 * Covers the economy: missions claimed for diamonds, paid diamonds spent before free ones, the
 * 99999 diamond cap, money earned while away, shop purchases with and without payment, greyed
 * diamond sets, daily pickups, and a bonus that expires while the game is closed. Each test starts
 * a new game on an empty prefs file and finishes the tutorial. It then drives the game with host
 * commands of the form "click object method" or "wait seconds". Finally it checks both manager
 * state and the rendered screen text. A purchase is paid only when
 * Billing.Store.PayNextPurchaseForTest is called before the buy click.
 */
using UnityEngine;
using Xunit;

public class EconomyTests
{
    /// <summary>
    /// These accessors read the ScriptManager field on every call instead of keeping it, so after a
    /// Restart they return whatever the new start assigned.
    /// </summary>
    static GameManager Game { get { return ScriptManager.gameManagerScript; } }
    static MissionManager Missions { get { return ScriptManager.missionManagerScript; } }
    static ShopManager Shop { get { return ScriptManager.shopManagerScript; } }
    static Purchaser Purchaser { get { return ScriptManager.purchaserScript; } }

    [Fact]
    public void AReachedMissionIsClaimedForItsDiamondsAndMovesToItsNextGoal()
    {
        // The three defeats are there only to pile up taps, enough to reach the ten-tap mission,
        // which the asserts read as mission index 1 on Button#2.
        var play = Play.Fresh().FinishTutorial().Defeat().Defeat().Defeat();
        play.Do("click Icon3 ButtonTap");
        Assert.Equal("10回タップする", play.Get<MissionButton>("Button#2").infoText.text);
        // A reached mission shows three signs at once: the acquisition flag is set, the grey
        // overlay is off and the slider is full.
        Assert.True(Missions.GetIsAcquisition(1));
        Assert.False(play.Get<MissionButton>("Button#2").buttonGray.enabled);
        Assert.Equal("1.00", play.Get<MissionButton>("Button#2").slider.value.ToString("0.00"));
        // The one-second wait lets the claim play out before diamonds are read. Starting from
        // zero, the claim leaves 2.
        play.Do("click Button#2 Tap", "wait 1");
        Assert.Equal(2, Game.GetNowDiamond());
        // After the claim the mission moves to its next goal, which is not yet reached, so the
        // grey overlay comes back on.
        Assert.Equal("100回タップする", play.Get<MissionButton>("Button#2").infoText.text);
        Assert.True(play.Get<MissionButton>("Button#2").buttonGray.enabled);
        Assert.Equal("達成率：5.9％", play.Screen("Canvas/MenuGrp/MissionMenu(Clone)/Rate"));
    }

    [Fact]
    public void TheStageMissionIsReachedAtTheStageThatTheScreenShows()
    {
        var play = Play.Fresh().FinishTutorial();
        // The loop stops on the stage number shown on screen, not on an internal counter, so the
        // mission is tied to what the player sees.
        play.DefeatUntil(() => play.Screen("Canvas/StageNumText") == "4");
        Assert.False(Missions.GetIsAcquisition(2));
        play.Defeat();
        Assert.Equal("5", play.Screen("Canvas/StageNumText"));
        Assert.True(Missions.GetIsAcquisition(2));
    }

    [Fact]
    public void AMissionAtItsLastLevelShowsComplete()
    {
        var play = Play.Fresh().FinishTutorial();
        // Every menu is opened once, and Icon3 is opened last so that the mission menu is the one
        // left open for the claims.
        foreach (string icon in new[] { "Icon1", "Icon2", "Icon4", "Icon5", "Icon6", "Icon3" }) play.Do("click " + icon + " ButtonTap");
        for (int i = 0; i < 6; i++)
        {
            // Each of the six levels is already reached by the menu visits, so every claim steps
            // straight on to the next level.
            Assert.True(Missions.GetIsAcquisition(0));
            play.Do("click Button Tap");
        }
        Assert.True(Missions.GetIsLvMax(0));
        // At the last level the acquisition flag clears, the info text is replaced by a dash
        // string and the complete image is shown.
        Assert.False(Missions.GetIsAcquisition(0));
        Assert.Equal("ーーーーー", play.Screen("Canvas/MenuGrp/MissionMenu(Clone)/Content/MissionNode(Clone)/Button/Info"));
        Assert.True(play.Get<MissionButton>("Button").completeImage.enabled);
    }

    [Fact]
    public void PaidDiamondsAreSpentFirstAndDiamondsStopAt99999()
    {
        var play = Play.Fresh().FinishTutorial();
        // 10 free diamonds are added before the paid set, so the two kinds can be told apart.
        Game.AddNowDiamond(10);
        Billing.Store.PayNextPurchaseForTest();
        // With payment armed, TapBuy1 on the second shop node adds 100 paid diamonds: GetSumDia
        // 100, total 10 + 100 = 110.
        play.Do("click Icon5 ButtonTap", "click ShopNode(Clone)#2 TapBuy1", "click Icon5 ButtonTap");
        Assert.Equal(100, Purchaser.GetSumDia());
        Assert.Equal(110, Game.GetNowDiamond());
        // The leader's first skill costs 5 diamonds. Paid diamonds go first (100 to 95) and the
        // total drops from 110 to 105, so the free 10 stay untouched.
        play.Do("click Icon1 ButtonTap", "click Button#2 Tap");
        Assert.Equal(95, Purchaser.GetSumDia());
        Assert.Equal(105, Game.GetNowDiamond());
        // 105 + 200000 is clamped to the cap of 99999.
        Game.AddNowDiamond(200000);
        Assert.Equal(99999, Game.GetNowDiamond());
    }

    [Fact]
    public void MoneyWhileAwayIsPaidByTheGetMoneyButton()
    {
        var play = Play.Fresh().FinishTutorial();
        Assert.False(play.Get<GetMoneyButton>("GetMoneyButton").image.enabled);
        // A pause followed by a resume counts one enemy's worth of money earned while away and
        // shows the button.
        play.Do("pause", "resume");
        Assert.Equal(1, Game.GetMoneyEnemyNum());
        Assert.True(play.Get<GetMoneyButton>("GetMoneyButton").image.enabled);
        decimal money = Game.GetNowMoney();
        long point = Game.GetNowPoint();
        play.Do("click GetMoneyButton Tap", "wait 1");
        // Both sides are rounded to six decimal places so digits beyond that do not decide the
        // comparison.
        Assert.Equal(decimal.Round(money + ScriptManager.enemyManagerScript.GetNormalEnemyMoney(), 6), decimal.Round(Game.GetNowMoney(), 6));
        Assert.Equal(point + 1, Game.GetNowPoint());
        Assert.Equal(0, Game.GetMoneyEnemyNum());
        Assert.False(play.Get<GetMoneyButton>("GetMoneyButton").image.enabled);
    }

    [Fact]
    public void ShopShowsPricesAndAnUnpaidPurchaseGrantsNothing()
    {
        var play = Play.Fresh().FinishTutorial();
        play.Do("click Icon5 ButtonTap");
        // Prices are formatted with a yen sign and thousands separators.
        Assert.Equal("¥120", play.Screen("Canvas/MenuGrp/ShopMenu(Clone)/Content/ShopNode(Clone)/Goods1/Price"));
        Assert.Equal("¥2,400", play.Get<ShopListNode>("ShopNode(Clone)#4").moneyText3.text);
        // No payment is armed here, so both buy clicks must grant nothing. Diamonds stay at 0,
        // goods 1 stays unbought and the bonus timer is not running.
        play.Do("click ShopNode(Clone)#2 TapBuy1", "click ShopNode(Clone) TapBuy2");
        Assert.Equal(0, Game.GetNowDiamond());
        Assert.False(Shop.GetIsBuy(1));
        Assert.True(GameObject.Find("ShopOmakeStrExecManager").GetComponent<ExecManager>().IsFinish());
        play.Do("click ShopLogButton Tap");
        // Screen returns null when no line starts with the path, so null here means the purchase
        // history is empty.
        Assert.Null(play.Screen("Canvas/ShopLogMenu(Clone)/Content/LogItem(Clone)"));
    }

    [Fact]
    public void APaidPurchaseGrantsTheGoodsAndTheBonusAndIsListedInTheHistory()
    {
        var play = Play.Fresh().FinishTutorial();
        // The pickup is read before buying. A negative id means the pickup is costume 0 rather
        // than a character, which the next check follows.
        int chara = Shop.pickupId[Shop.GetNowPickUpIndex1()];
        play.Do("click Icon5 ButtonTap");
        Assert.False(play.Get<ShopListNode>("ShopNode(Clone)").buttonGray2.enabled);
        Billing.Store.PayNextPurchaseForTest();
        play.Do("click ShopNode(Clone) TapBuy2");
        Assert.True(Shop.GetIsBuy(1));
        Assert.True(chara < 0 ? ScriptManager.charaManagerScript.GetIsBuyCostume(0) : ScriptManager.charaManagerScript.GetIsBuy(chara));
        Assert.True(play.Get<ShopListNode>("ShopNode(Clone)").buttonGray2.enabled);
        Assert.Equal("攻撃力50%UP", play.Screen("Canvas/LogStatusText/PowerUpText1"));
        // 1440m00s is 24 hours written in minutes.
        Assert.Equal("1440m00s", play.Screen("Canvas/LogStatusText/SpeedUpText2"));
        // The 50% bonus multiplies the leader's base plus weapon strength by 1.5, and by another
        // 1.1 when the pickup id is -1. For example, 10 becomes 15, or 16.5.
        Assert.Equal(ScriptManager.charaManagerScript.GetPlayerSumStr(), (ScriptManager.charaManagerScript.GetBaseStr(0) + ScriptManager.charaManagerScript.GetWeaponStr(0)) * 1.5m * (chara == -1 ? 1.1m : 1m));
        play.Do("click ShopLogButton Tap");
        Assert.Contains(Shop.GetGoodsName(1) + " ¥480 おまけ期限:", play.Screen("Canvas/ShopLogMenu(Clone)/Content/LogItem(Clone)"));
    }

    [Fact]
    public void DiamondSetsAreGreyedWhenDiamondsWouldPass99999()
    {
        var play = Play.Fresh().FinishTutorial();
        // 99850 + 100 from set 1 gives 99950, which is under the cap, so set 1 stays active. Set 2
        // would pass 99999 and is greyed.
        Game.AddNowDiamond(99850);
        play.Do("click Icon5 ButtonTap");
        var node = play.Get<ShopListNode>("ShopNode(Clone)#2");
        Assert.False(node.buttonGray1.enabled);
        Assert.True(node.buttonGray2.enabled);
    }

    [Fact]
    public void TheDailyPickupsChangeWhenTheDayChangesAndAreNeverTheSameGoods()
    {
        var play = Play.Fresh().FinishTutorial();
        int pickup = Shop.GetNowPickUpIndex1();
        // Raising the stored ShopDay stands for a new day. The short wait gives the shop frames in
        // which to notice the change.
        PlayerPrefs.SetInt("ShopDay", PlayerPrefs.GetInt("ShopDay") + 1);
        play.Do("wait 0.1");
        Assert.NotEqual(pickup, Shop.GetNowPickUpIndex1());
        Assert.Equal(Shop.pickupCharaGoodsName[Shop.GetNowPickUpIndex1()], Shop.GetGoodsName(1));
        // Over eight more day changes, the two pickup slots never hold the same index.
        for (int day = 0; day < 8; day++)
        {
            Assert.NotEqual(Shop.GetNowPickUpIndex1(), Shop.GetNowPickUpIndex2());
            PlayerPrefs.SetInt("ShopDay", PlayerPrefs.GetInt("ShopDay") + 1);
            play.Do("wait 0.1");
        }
    }

    [Fact]
    public void TheBonusThatRanOutWhileClosedIsLoggedOnTheNextStart()
    {
        var play = Play.Fresh().FinishTutorial();
        Billing.Store.PayNextPurchaseForTest();
        // Quitting saves the paid purchase and its running bonus to the prefs file.
        play.Do("click Icon5 ButtonTap", "click ShopNode(Clone)#2 TapBuy1", "quit");
        // The stored bonus start is pushed back so far that the bonus has run out by the next
        // start, which should then log its end.
        PlayerPrefs.SetString("ShopOmakeStrExecManagerstartTime", "0");
        // Save writes the change to the file before Restart reads it.
        PlayerPrefs.Save();
        play = play.Restart().Do("wait 0.1");
        Assert.True(play.Logged("50%攻撃力UPの効果がきれました"));
        // The paid diamonds from the set survive the restart.
        Assert.Equal(100, Purchaser.GetSumDia());
    }
}
