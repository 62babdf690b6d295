/*
 * Covers the first start and later starts: the tutorial enemy and starting counters, taps blocked
 * outside the tutorial's tap step, damage and defeat rewards, and whether money, stage and levels
 * survive a quit and restart. The restart case includes a save file that lacks keys for newer
 * content. A restart reads only what the previous run wrote to the prefs file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheTutorialEnemyAndTheCounters()
    {
        var play = Play.Fresh();
        Assert.NotNull(ScriptManager.enemyManagerScript.GetEnemyPrefabData());
        Assert.Equal("TutorialEnemy(Clone)", ScriptManager.enemyManagerScript.GetEnemyPrefabData().name);
        // A new game starts with 100 money, 0 diamonds, 0 points and stage 1.
        Assert.Equal("100", play.Screen("Canvas/MoneyText"));
        Assert.Equal("0", play.Screen("Canvas/DiamondText"));
        Assert.Equal("0点", play.Screen("Canvas/RoomPointText"));
        Assert.Equal("1", play.Screen("Canvas/StageNumText"));
    }

    [Fact]
    public void TutorialAllowsTappingOnlyAtItsTapStepAndEndsWithTheKey()
    {
        var play = Play.Fresh();
        play.Do("tap");
        // A tap before the tutorial's tap step leaves the enemy at full life.
        Assert.Equal(ScriptManager.enemyManagerScript.GetNowMaxEnemyLife(), ScriptManager.enemyManagerScript.GetNowEnemyLife());
        play.FinishTutorial();
        // Finishing the tutorial stores both keys and removes HelpManager.
        Assert.True(PlayerPrefs.HasKey("tutorial"));
        Assert.Null(GameObject.Find("HelpManager"));
        Assert.True(PlayerPrefs.HasKey("Kiyaku"));
    }

    [Fact]
    public void TapDamagesTheEnemyAndDefeatPaysMoneyAndBringsTheNextEnemy()
    {
        var play = Play.Fresh().FinishTutorial();
        EnemyManager enemies = ScriptManager.enemyManagerScript;
        decimal money = ScriptManager.gameManagerScript.GetNowMoney();
        decimal maxLife = enemies.GetNowMaxEnemyLife();
        play.Do("tap");
        Assert.True(enemies.GetNowEnemyLife() < maxLife);
        Assert.NotNull(play.Screen("Canvas/DamageText"));
        GameObject first = enemies.GetEnemyPrefabData();
        play.Defeat();
        // A defeat pays exactly the enemy's max life, for example 100 + 10 gives 110.
        Assert.Equal(money + maxLife, ScriptManager.gameManagerScript.GetNowMoney());
        Assert.NotEqual(first, enemies.GetEnemyPrefabData());
        Assert.NotNull(enemies.GetEnemyPrefabData());
        // After the tutorial and one defeat, the stage reads 3.
        Assert.Equal("3", play.Screen("Canvas/StageNumText"));
    }

    [Fact]
    public void QuitThenStartAgainRestoresMoneyStageAndLevels()
    {
        var play = Play.Fresh().FinishTutorial().Defeat();
        play.Do("click Icon2 ButtonTap", "click Button TapPointerClick");
        decimal money = ScriptManager.gameManagerScript.GetNowMoney();
        play.Do("quit");
        play = play.Restart();
        // The screen shows money formatted like N0.
        Assert.Equal(money.ToString("N0"), play.Screen("Canvas/MoneyText"));
        Assert.Equal("3", play.Screen("Canvas/StageNumText"));
        Assert.Equal(1, ScriptManager.charaManagerScript.GetCharaLv(1));
        // A save from before the last skills and shop goods were added.
        play.Do("quit");
        // Removing the keys of the newest companion skill, the fifth leader skill and shop goods
        // 11 makes the file look like an older save.
        string[] added = { "nakamaIsUnLock" + (ScriptManager.skillManagerScript.nakamaSkillInfo.Length - 1), "readerIsUnLock4", "ShopInfoIsBuy11" };
        // The prefs file is a flat JSON map of strings, edited directly. Reload then drops the
        // in-memory values so the restart reads the edited file.
        var prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PlayerPrefs.FilePath));
        foreach (string key in added) prefs.Remove(key);
        File.WriteAllText(PlayerPrefs.FilePath, JsonSerializer.Serialize(prefs));
        PlayerPrefs.Reload();
        // The older save must still load without engine errors, since Do asserts none, and must
        // keep money and the companion level.
        play = play.Restart().Do("wait 0.1");
        Assert.Equal(money.ToString("N0"), play.Screen("Canvas/MoneyText"));
        Assert.Equal(1, ScriptManager.charaManagerScript.GetCharaLv(1));
    }
}
