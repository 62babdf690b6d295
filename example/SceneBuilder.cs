// The host's part: the scene that the game's scripts find, as Unity's editor would have saved it — the objects and
// prefabs, their components and the inspector values that the scripts read. The art is blank sprites.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates the managers, the camera, the timers, the background and the screen objects. It
/// then fills the managers' fields and calls one Build helper per manager. The helpers at the end
/// create single objects and prefabs for all of them and for MenuPrefabs.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Indexed by character id from 0 to CharaMax - 1, so it must have at least CharaMax entries.
    /// </summary>
    static readonly string[] charaNames = { "玄野", "加藤", "鈴木", "西", "岸本", "風", "和泉" };
    /// <summary>
    /// Sizes every per-character array here and in MenuPrefabs.GantzRoom. The weapons, ses and
    /// skills tables in BuildCharas also have 7 entries, so a larger value needs all of them
    /// extended.
    /// </summary>
    public const int CharaMax = 7;

    public static void Build()
    {
        // The canvas is the parent of the on-screen UI made below; the managers stay unparented.
        var canvas = Obj("Canvas");

        // GameManager first: it copies Time.deltaTime for every other script.
        var gameManager = Add<GameManager>(Obj("GameManager"));
        var charaManager = Add<CharaManager>(Obj("CharaManager"));
        var enemyManager = Add<EnemyManager>(Obj("EnemyManager"));
        var skillManager = Add<SkillManager>(Obj("SkillManager"));
        var missionManager = Add<MissionManager>(Obj("MissionManager"));
        Add<PresentManager>(Obj("PresentManager"));
        var logManager = Add<LogManager>(Obj("LogManager"));
        var specialAttackManager = Add<SpecialAttackManager>(Obj("SpecialAttackManager"));
        var soundManager = Add<SoundManager>(Obj("SoundManager"));
        var randomEntry = Add<RandomEntry>(Obj("RandomEntry"));
        Add<TimeManager>(Obj("TimeManager"));
        var iconManager = Add<IconManager>(Obj("IconManager"));
        Add<AdManager>(Obj("AdManager"));
        var shopManager = Add<ShopManager>(Obj("ShopManager"));
        var purchaser = Add<Purchaser>(Obj("IAPManager"));
        // The effect prefab array of this manager is filled near the end of Build, one entry per
        // EFFECTLIST value.
        var effects = Add<effectManager>(Obj("effectManager"));
        var notification = Add<localNotification>(Obj("localNotification"));
        Add<Twitter>(Obj("Tweet"));
        var backKey = Add<BackKey>(Obj("BackKeySystem"));

        var camera = Obj("Main Camera");
        // The three camera positions differ only in z: -10, -12 and -14.
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        var cameraMove = Add<CameraMove>(camera);
        cameraMove.moveCamera1 = new Vector3(0, 0, -10);
        cameraMove.moveCamera2 = new Vector3(0, 0, -12);
        cameraMove.moveCamera3 = new Vector3(0, 0, -14);

        // Timers
        var suitExec = Exec<ExecManager>("SuitExecManager", 600);
        // Exec gives each timer a one-entry execTime array. Both shop timers get 86400, and the
        // special attack and ad money timers get 0.
        var shopStrExec = Exec<ExecManager>("ShopOmakeStrExecManager", 86400);
        var shopSpeedExec = Exec<ExecManager>("ShopOmakeSpeedExecManager", 86400);
        // The name "AdMoneyExecManager" must stay as it is: BuildEnemies looks the object up by
        // this name with GameObject.Find.
        var adMoneyExec = Exec<AttackExecManager>("AdMoneyExecManager", 0);
        var attackExec = new AttackExecManager[5];
        // Five timers, SpecialAttackExecManager0 to 4. The same array goes to BuildSpecialAttack
        // and, with the ad timer added, to the GameManager.
        for (int i = 0; i < 5; i++) attackExec[i] = Exec<AttackExecManager>("SpecialAttackExecManager" + i, 0);
        // Each of these objects holds the shop timer made for it above.
        Add<ShopOmakeStrObj>(Obj("ShopOmakeStrObj")).execManagerScript = shopStrExec;
        Add<ShopOmakeSpeedObj>(Obj("ShopOmakeSpeedObj")).execManagerScript = shopSpeedExec;
        // The two daily pickups draw from boxes of different goods, so that they are never the same.
        var box1 = Add<BoxGacha>(Obj("PickUpBox1"));
        box1.boxIndex = new[] { 0, 2 };
        var box2 = Add<BoxGacha>(Obj("PickUpBox2"));
        box2.boxIndex = new[] { 1, 3 };

        // Background
        var bg = Obj("BG");
        var bgRender = Add<SpriteRenderer>(bg);
        var bgParts = new SpriteRenderer[4];
        // Parts are named BGPart1 to BGPart4 and reach BuildEnemies as parts[0] to parts[3].
        for (int i = 0; i < 4; i++) bgParts[i] = Add<SpriteRenderer>(Obj("BGPart" + (i + 1), bg));

        // Screen
        var moneyText = Txt(canvas, "MoneyText");
        var diamondText = Txt(canvas, "DiamondText");
        var pointText = Txt(canvas, "RoomPointText");
        var stageNumText = Txt(canvas, "StageNumText");
        // These three empty children get no component, and Build keeps no reference to them.
        Obj("MenuGrp", canvas);
        Obj("LogGrp", canvas);
        Obj("CreatePoint", canvas);
        var deathEffect = Add<DeathEffectMove>(Obj("DeathEffect", canvas));
        deathEffect.image = Add<Image>(deathEffect.gameObject);
        // The death effect starts with its image turned off.
        deathEffect.image.enabled = false;
        BuildEnemyData(canvas);
        BuildEnemyMarks(canvas);
        var status = Add<LogStatusText>(Obj("LogStatusText", canvas));
        // Only the first text of each pair gets a label; the second texts start empty.
        status.moneyUpText1 = Txt(status.gameObject, "MoneyUpText1", "お金UP");
        status.moneyUpTex2 = Txt(status.gameObject, "MoneyUpText2");
        status.PowerUpText1 = Txt(status.gameObject, "PowerUpText1", "攻撃力50%UP");
        status.PowerUpText2 = Txt(status.gameObject, "PowerUpText2");
        status.SpeedUpText1 = Txt(status.gameObject, "SpeedUpText1", "攻撃速度50%UP");
        status.SpeedUpText2 = Txt(status.gameObject, "SpeedUpText2");
        var getMoney = Add<GetMoneyButton>(Obj("GetMoneyButton", canvas));
        getMoney.image = Add<Image>(getMoney.gameObject);
        getMoney.effect = Img(getMoney.gameObject, "Effect");
        var kiyaku = Add<TopKiyaku>(Obj("KiyakuWindow", canvas));
        Txt(kiyaku.gameObject, "Text", "利用規約に同意しますか？");
        var help = Add<HelpManager>(Obj("HelpManager", canvas));
        help.helpText = Txt(help.gameObject, "Text");
        // Four help messages, kept in this order in stateText.
        help.stateText = new[]
        {
            "ようこそ！ガンツの部屋へ",
            "敵をタップして攻撃しよう",
            "敵をタップしてたおそう",
            "お金で仲間をレベルアップしよう",
        };
        // Not under the canvas; it is given a single file name.
        var positions = Add<PositionManager>(Obj("PositionManager"));
        positions.fileName = new[] { "position_main" };
        var nameInput = Obj("NameInput", canvas);
        Add<Button>(nameInput);
        // The Button and the TextFixButton share one object, and inputText is that object's "Text"
        // child.
        Add<TextFixButton>(nameInput).inputText = Txt(nameInput, "Text");

        // Managers' inspector values
        gameManager.moneyText = moneyText;
        gameManager.diamondText = diamondText;
        gameManager.roomPointText = pointText;
        gameManager.iosStoreUrl = "https://store.example/ios/gantz";
        gameManager.androidStorUrl = "https://store.example/android/gantz";
        gameManager.hashTagText = "#GANTZ";
        // Growth a level: 5% strength, 6% cost, so that level 999 stays within decimal.
        gameManager.strRateA = 1f;
        // Strength and cost are each set by an A and B pair. The skill cost pair uses different
        // values from the character cost pair.
        gameManager.strRateB = 0.05f;
        gameManager.buyCostRateA = 1f;
        gameManager.buyCostRateB = 0.06f;
        gameManager.skillBuyCostRateA = 1.002f;
        gameManager.skillBuyCostRateB = 0.45f;
        // The money and diamond prefabs come from objects that carry GoldHorn and DiamondHorn.
        gameManager.moneyPrefab = Prefab(Add<GoldHorn>(Obj("Money")).gameObject);
        gameManager.diamondPrefab = Prefab(Add<DiamondHorn>(Obj("Diamond")).gameObject);
        // Both text prefabs use NotBuyText; the point text starts empty.
        gameManager.notTextPrefab = TextPrefab("NotBuyText", "足りません");
        gameManager.pointTextPrefab = TextPrefab("PointText", "");
        gameManager.tapEffectPrefab = EffectPrefab("TapEffect");
        gameManager.tapEffectPrefab2 = EffectPrefab("TapEffect2");
        // The same two boxes, in the same order, go to BuildShop for the ShopManager.
        gameManager.boxGatyaScript = new[] { box1, box2 };
        // Six entries: the five special attack timers at indices 0 to 4, then the ad money timer
        // at index 5.
        gameManager.attackExecManagerScript = new[] { attackExec[0], attackExec[1], attackExec[2], attackExec[3], attackExec[4], adMoneyExec };
        // Three timers in the order suit, shop strength, shop speed.
        gameManager.execManager = new[] { suitExec, shopStrExec, shopSpeedExec };

        // BuildSkills passes charaManager to LimitChara, so it runs after BuildCharas has filled
        // charaInfo.
        BuildCharas(charaManager);
        BuildSkills(skillManager, charaManager);
        // BuildEnemies finds the ad money timer by name, so that timer must already exist, as it
        // does above.
        BuildEnemies(enemyManager, charaManager, stageNumText, bgRender, bgParts);
        BuildMissions(missionManager);
        BuildLog(logManager);
        BuildSpecialAttack(specialAttackManager, canvas, attackExec);
        BuildSound(soundManager);
        BuildShop(shopManager, purchaser, box1, box2);
        // BuildIcons runs last. It builds every menu prefab and looks up "Icon4", which its own
        // loop creates.
        BuildIcons(iconManager, canvas, randomEntry);

        // One prefab per EFFECTLIST value. Each name comes from casting the index to the enum, so
        // value 0's name gives "Effect_" plus that name.
        effects.effectPrefab = new GameObject[Enum.GetValues(typeof(effectManager.EFFECTLIST)).Length];
        for (int i = 0; i < effects.effectPrefab.Length; i++)
        {
            effects.effectPrefab[i] = Prefab(Obj("Effect_" + (effectManager.EFFECTLIST)i));
        }
        // Three notification messages.
        notification.message = new[] { "ガンツが呼んでいる", "星人が現れた！", "仲間が待っている" };
        var panel = Window("BackKeyPanel", "アプリを終了しますか？");
        // The BackKeyButton sits on the panel root, beside its Message text.
        Add<BackKeyButton>(panel);
        backKey.backKeyPrefab = Prefab(panel);
    }

    /// <summary>
    /// The constraint lets the same helper make plain ExecManagers and AttackExecManagers. Each
    /// timer gets a single time.
    /// </summary>
    static T Exec<T>(string name, float time) where T : ExecManager
    {
        var exec = Add<T>(Obj(name));
        exec.execTime = new[] { time };
        return exec;
    }

    static void BuildCharas(CharaManager m)
    {
        // Weapons, sound effects and skill rows are indexed by character id, like charaNames.
        var weapons = new[] { "Xガン", "ガンツソード", "Yガン", "ショットガン", "Zガン", "ハンドガン", "バイク" };
        var ses = new[] { SoundManager.SE.Y_GUN, SoundManager.SE.GANTZ_SWORD, SoundManager.SE.Y_GUN, SoundManager.SE.SHOT_GUN, SoundManager.SE.Z_GUN, SoundManager.SE.HANDS_ATTACK, SoundManager.SE.BIKE_ATTACK };
        // Each row holds the character's three skill slots. NONE marks an empty slot, and
        // character 0 has none at all.
        var skills = new[]
        {
            new[] { SkillManager.SKILL_TYPE.NONE, SkillManager.SKILL_TYPE.NONE, SkillManager.SKILL_TYPE.NONE },
            new[] { SkillManager.SKILL_TYPE.TAP_DAMAGE_UP, SkillManager.SKILL_TYPE.CRITICAL_PERCENTAGE_UP, SkillManager.SKILL_TYPE.NONE },
            new[] { SkillManager.SKILL_TYPE.CHARA_COST_DOWN, SkillManager.SKILL_TYPE.NORMAL_ENEMY_MONEY_UP, SkillManager.SKILL_TYPE.BOSS_TIME_LIMIT_UP },
            new[] { SkillManager.SKILL_TYPE.CRITICAL_POWER_UP, SkillManager.SKILL_TYPE.SUIT_NUM, SkillManager.SKILL_TYPE.NONE },
            new[] { SkillManager.SKILL_TYPE.ENEMY_HP_DOWN, SkillManager.SKILL_TYPE.NORMAL_ENEMY_POINT_UP, SkillManager.SKILL_TYPE.NONE },
            new[] { SkillManager.SKILL_TYPE.BOSS_MONEY_UP, SkillManager.SKILL_TYPE.BOSS_POINT_UP, SkillManager.SKILL_TYPE.NONE },
            new[] { SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN, SkillManager.SKILL_TYPE.CHARA_DEAD_RATE, SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP },
        };
        m.charaInfo = new CharaManager.CharaInfo[CharaMax];
        m.charaIconSprite = Blanks("CharaIcon", CharaMax);
        m.charaIconChangeSprite = Blanks("CharaIconChange", CharaMax);
        for (int i = 0; i < CharaMax; i++)
        {
            // Derived stats per index i. Strength is 4 for i = 0, otherwise 2 + i, so i = 1 gives
            // 3 and i = 6 gives 8. Cost is 20·i·i + 10: 10, 30, up to 730 for i = 6. Attack speed
            // is 1.5 + 0.25·i, from 1.5 to 3.0. Only character 0 starts owned, at level 1 with
            // weapon level 1. Death skill type is i % 3: 0, 1, 2, 0, 1, 2, 0.
            m.charaInfo[i] = new CharaManager.CharaInfo
            {
                charaId = i,
                charaName = charaNames[i],
                charaLv = i == 0 ? 1 : 0,
                baseStr = i == 0 ? 4 : 2 + i,
                baseBuyCost = 20 * i * i + 10,
                baseAttackSpeed = 1.5f + 0.25f * i,
                dieWeight = 10,
                skill1 = skills[i][0],
                skill2 = skills[i][1],
                skill3 = skills[i][2],
                isGet = i == 0,
                DetailCharaText = charaNames[i] + "の説明",
                deathSkillType = (CharaManager.DEATH_SKILL_TYPE)(i % 3),
                weaponLv = i == 0 ? 1 : 0,
                weaponName = weapons[i],
                weaponChangeName = weapons[i] + "改",
                baseWeaponStr = 2,
                baseWeaponChangeStr = 3,
                weaponSprite = new Sprite("Weapon" + i),
                weaponChangeSprite = new Sprite("WeaponChange" + i),
                normalSeriph = new[] { charaNames[i] + "「いくぞ！」" },
                deathFlagSeriph = new[] { charaNames[i] + "「やばい…」" },
                deathSeriph = new[] { charaNames[i] + "「ちくしょう…」" },
            };
            var chara = Obj("Chara" + i);
            // Characters stand in a row at y -100, with x = -200 + 60·i: -200 for i = 0 and 160
            // for i = 6.
            chara.transform.position = new Vector3(-200 + 60 * i, -100, 0);
            var render = Add<SpriteRenderer>(chara);
            var move = Add<CharaMove>(chara);
            move.charaManagerSript = m;
            move.charaIndex = i;
            move.spriteRender = render;
            // Four wait frames and six attack frames per costume. attackIndex 3 falls inside the
            // six attack frames.
            move.waitAnimSprite = Blanks("Wait" + i + "_", 4);
            move.attackAnimSprite = Blanks("Attack" + i + "_", 6);
            move.waitAnimChangeSprite = Blanks("WaitChange" + i + "_", 4);
            move.attackAnimChangeSprite = Blanks("AttackChange" + i + "_", 6);
            move.attackIndex = 3;
            move.playWeaponSe = ses[i];
        }
        m.deathTimingMax = 10;
        // Three on texts and three off texts, one per death skill type that i % 3 produces above.
        m.deathSkillOnText = new[] { "デススキル：攻撃力UPが発動しました", "デススキル：攻撃速度UPが発動しました", "デススキル：不死身が発動しました" };
        m.deathSkillOFFText = new[] { "デススキル：攻撃力UPが解除されました", "デススキル：攻撃速度UPが解除されました", "デススキル：不死身が解除されました" };
        m.gantzRandomSeriph = new[] { "てめえ達の命は無くなりました", "新しい命をどう使おうと私の勝手です" };
        m.readerDetailPrefab = BuildReaderDetail();
        m.nakamaDetailPrefab = BuildNakamaDetail();
        // One cut-in sprite per character.
        m.deathCutInPrefab = CutIn("DeathCutIn", CharaMax);
    }

    static void BuildSkills(SkillManager m, CharaManager charas)
    {
        // Every SKILL_TYPE except NONE, STR_RATE_UP and CRITICAL_POWER_DOWN becomes a Nakama
        // skill. The last two appear instead in the reader table below.
        var nakama = new List<SkillManager.SkillInfo>();
        foreach (SkillManager.SKILL_TYPE type in Enum.GetValues(typeof(SkillManager.SKILL_TYPE)))
        {
            if (type == SkillManager.SKILL_TYPE.NONE || type == SkillManager.SKILL_TYPE.STR_RATE_UP || type == SkillManager.SKILL_TYPE.CRITICAL_POWER_DOWN) continue;
            float[] rate = NakamaRate(type);
            nakama.Add(new SkillManager.SkillInfo
            {
                skillName = type.ToString(),
                skillType = type,
                skillCategory = (SkillManager.SKILL_CATEGORY)((int)type % 6),
                baseCost = 5,
                skillRate = rate,
                infoText1 = "効果",
                infoText2 = "UP",
                limitCharaId = LimitChara(charas, type),
                limitCharaLv = 5,
                skillIconSprite = new Sprite("Skill_" + type),
            });
        }
        m.nakamaSkillInfo = nakama.ToArray();
        // The five reader types, names and rate rows line up by index. Row i is the rate at each
        // of five levels.
        var readerTypes = new[] { SkillManager.SKILL_TYPE.SPECIAL_ATTACK_POWER_UP1, SkillManager.SKILL_TYPE.SPECIAL_ATTACK_POWER_UP2, SkillManager.SKILL_TYPE.CRITICAL_POWER_DOWN, SkillManager.SKILL_TYPE.SPECIAL_ATTACK_POWER_UP4, SkillManager.SKILL_TYPE.STR_RATE_UP };
        var readerNames = new[] { "チーム士気高揚", "暴走", "活路", "荒稼ぎ", "一斉攻撃" };
        var readerRates = new[]
        {
            new[] { 0f, 0.5f, 1f, 1.5f, 2f },
            new[] { 1f, 0.8f, 0.7f, 0.6f, 0.5f },
            new[] { 0f, 20f, 30f, 40f, 50f },
            new[] { 1f, 2f, 3f, 4f, 5f },
            new[] { 1f, 2f, 3f, 4f, 5f },
        };
        m.readerSkillInfo = new SkillManager.SkillInfo[5];
        for (int i = 0; i < 5; i++)
        {
            m.readerSkillInfo[i] = new SkillManager.SkillInfo
            {
                skillName = readerNames[i],
                skillType = readerTypes[i],
                baseCost = 5,
                skillRate = readerRates[i],
                infoText1 = i < 4 ? "秒間 効果" : "威力",
                infoText2 = "%UP",
                limitCharaId = 0,
                limitCharaLv = 1 + 5 * i,
            };
        }
        m.readerSkillIconSprite = Blanks("ReaderSkill", 5);
    }

    /// <summary>
    /// Scans characters 1 to 6 and returns the first one that has the type in any of its three
    /// slots. A type held by no one gives 0. With the table in BuildCharas, TAP_DAMAGE_UP gives 1
    /// and SUIT_NUM gives 3.
    /// </summary>
    static int LimitChara(CharaManager m, SkillManager.SKILL_TYPE type)
    {
        for (int i = 1; i < CharaMax; i++)
        {
            if (m.GetSkillType1(i) == type || m.GetSkillType2(i) == type || m.GetSkillType3(i) == type) return i;
        }
        return 0;
    }

    // Level 0 is the rate with no skill; every level after it is bought with diamonds.
    static float[] NakamaRate(SkillManager.SKILL_TYPE type)
    {
        // Every array has four levels, and each call builds a new one, so skills that share a case
        // do not share an array. Types with no case get 1 to 1.6 in steps of 0.2.
        switch (type)
        {
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP1:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP2:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP3:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP4: return new[] { 3f, 4f, 5f, 6f };
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN1:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN2:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN3:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN4:
            case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN5: return new[] { 5f, 4f, 3f, 2f };
            case SkillManager.SKILL_TYPE.TAP_DAMAGE_UP: return new[] { 0f, 0.1f, 0.2f, 0.3f };
            case SkillManager.SKILL_TYPE.CRITICAL_PERCENTAGE_UP: return new[] { 5f, 7f, 9f, 11f };
            case SkillManager.SKILL_TYPE.CRITICAL_POWER_UP: return new[] { 2f, 2.5f, 3f, 3.5f };
            case SkillManager.SKILL_TYPE.CHARA_COST_DOWN:
            case SkillManager.SKILL_TYPE.CHARA_DEAD_RATE:
            case SkillManager.SKILL_TYPE.ENEMY_HP_DOWN: return new[] { 1f, 0.95f, 0.9f, 0.85f };
            case SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN: return new[] { 5f, 4f, 3f, 2f };
            case SkillManager.SKILL_TYPE.BOSS_TIME_LIMIT_UP: return new[] { 30f, 35f, 40f, 45f };
            case SkillManager.SKILL_TYPE.SUIT_NUM: return new[] { 2f, 3f, 4f, 5f };
            case SkillManager.SKILL_TYPE.ADD_DIAMOND_UP: return new[] { 3f, 4f, 5f, 6f };
            case SkillManager.SKILL_TYPE.ADD_MONEY_UP: return new[] { 2f, 2.5f, 3f, 3.5f };
            case SkillManager.SKILL_TYPE.ADD_MONEY_TIME_UP: return new[] { 60f, 120f, 180f, 240f };
            default: return new[] { 1f, 1.2f, 1.4f, 1.6f };
        }
    }

    static void BuildEnemies(EnemyManager m, CharaManager charaManager, Text stageNumText, SpriteRenderer bg, SpriteRenderer[] parts)
    {
        m.charaManagerScript = charaManager;
        // Relies on Build having already created "AdMoneyExecManager" under that exact name.
        m.ExecAdMoneyManagerScript = GameObject.Find("AdMoneyExecManager").GetComponent<ExecManager>();
        m.stageNumText = stageNumText;
        m.baseBossLife = 20f;
        m.moneyRate = 1f;
        m.normalBasePoint = 10;
        m.middleBossBasePoint = 30;
        m.greatBossBasePoint = 50;
        m.bossDiaCreateCountMax = 1;
        // Four normal enemies, and only the first two have isTokyo set.
        m.normalEnemyInfo = new[]
        {
            Enemy(0, EnemyManager.ENEMY_NAME.NURARIHYON, true, 0),
            Enemy(1, EnemyManager.ENEMY_NAME.TENGU, true, 0),
            Enemy(2, EnemyManager.ENEMY_NAME.USHIONI, false, 0),
            Enemy(3, EnemyManager.ENEMY_NAME.GAKI, false, 0),
        };
        m.normalEnemyPrefab = new GameObject[4];
        // Prefab names come from the enemy enum names, and prefab i matches info entry i.
        for (int i = 0; i < 4; i++) m.normalEnemyPrefab[i] = EnemyPrefab("Enemy_" + m.normalEnemyInfo[i].enemyName);
        m.middleBossInfo = new[] { Enemy(0, EnemyManager.ENEMY_NAME.BOSS_ONI, true, 0), Enemy(1, EnemyManager.ENEMY_NAME.EBOSHI, false, 0) };
        m.middleBossPrefab = new[] { EnemyPrefab("Boss_BOSS_ONI"), EnemyPrefab("Boss_EBOSHI") };
        // The only great boss uses background index 1; every other enemy uses 0.
        m.greatBossInfo = new[] { Enemy(0, EnemyManager.ENEMY_NAME.BIG_NEGI, true, 1) };
        m.greatBossPrefab = new[] { EnemyPrefab("GreatBoss_BIG_NEGI") };
        m.tutorialEnemyPrefab = EnemyPrefab("TutorialEnemy");
        // Each Dia call packs a step, a count and a rate. The boss table steps down from 1000 to
        // 0, the tensei step table steps up from 10 to 10000, and the reader-level table uses only
        // the rate.
        m.bossDiaCreateInfo = new[] { Dia(1000, 20, 0), Dia(100, 10, 0), Dia(10, 5, 0), Dia(0, 3, 0) };
        m.tenseDiaStepCreateInfo = new[] { Dia(10, 1, 0), Dia(50, 3, 0), Dia(100, 5, 0), Dia(10000, 10, 0) };
        m.tenseDiaReaderLvCreateInfo = new[] { Dia(10, 0, 0.5f), Dia(50, 0, 1f), Dia(999, 0, 2f) };
        m.bgSpriteRender = bg;
        m.bgSpriteRenderPart1 = parts[0];
        m.bgSpriteRenderPart2 = parts[1];
        m.bgSpriteRenderPart3 = parts[2];
        m.bgSpriteRenderPart4 = parts[3];
        // The Tokyo and Osaka sets each have two sprites per layer, matching their two names.
        m.tokyoBgSprite = Blanks("TokyoBg", 2);
        m.tokyoBgSpritePart1 = Blanks("TokyoBgPart1_", 2);
        m.tokyoBgSpritePart2 = Blanks("TokyoBgPart2_", 2);
        m.tokyoBgSpritePart3 = Blanks("TokyoBgPart3_", 2);
        m.tokyoBgSpritePart4 = Blanks("TokyoBgPart4_", 2);
        m.tokyoBgName = new[] { "東京・池袋", "東京・新宿" };
        m.osakaBgSprite = Blanks("OsakaBg", 2);
        m.osakaBgSpritePart1 = Blanks("OsakaBgPart1_", 2);
        m.osakaBgSpritePart2 = Blanks("OsakaBgPart2_", 2);
        m.osakaBgSpritePart3 = Blanks("OsakaBgPart3_", 2);
        m.osakaBgSpritePart4 = Blanks("OsakaBgPart4_", 2);
        m.osakaBgName = new[] { "大阪・道頓堀", "大阪・通天閣" };
        m.damageTextPrefab = DamageText();
        m.bossStageEffectPrefab = EffectPrefab("BossStageEffect");
        m.bossDeleteEffectPrefab = EffectPrefab("BossDeleteEffect");
        m.bloodEffectPrefab = EffectPrefab("BloodEffect");
        var stage = Obj("StageEffect");
        var title = Obj("UI_effect_stage02", stage);
        // The StageTitleMove and its StageName text sit one level down, under UI_effect_stage02.
        Add<StageTitleMove>(title).text = Txt(title, "StageName");
        m.stageEffectPrefab = Prefab(stage);
        var bossWindow = Window("AdsBossWindow", "動画を見てボスに再挑戦しますか？");
        // Both buttons of the boss window have isBoss set.
        Add<AdsButton>(Obj("Yes", bossWindow)).isBoss = true;
        Add<AdsButton>(Obj("No", bossWindow)).isBoss = true;
        m.AdsBossWindowPrefab = Prefab(bossWindow);
        var review = Window("reviewBossWindow", "レビューでダイヤをもらおう");
        Add<SnsButton>(Obj("Yes", review));
        Add<SnsButton>(Obj("No", review));
        Add<SnsButton>(Obj("Never", review));
        m.reviewWindowPrefab = Prefab(review);
        var tweet = Window("TwitterBossWindow", "ツイートでダイヤをもらおう");
        Add<SnsButton>(Obj("Yes", tweet));
        Add<SnsButton>(Obj("No", tweet));
        m.snsBossWindowPrefab = Prefab(tweet);
    }

    static EnemyManager.EnemyInfo Enemy(int id, EnemyManager.ENEMY_NAME name, bool tokyo, int bgIndex)
    {
        // Every enemy gets the same weight, 10.
        return new EnemyManager.EnemyInfo { id = id, enemyName = name, weight = 10, isTokyo = tokyo, tokyoBgIndex = bgIndex };
    }

    static EnemyManager.BossDiaCreateInfo Dia(int step, int num, float rate)
    {
        return new EnemyManager.BossDiaCreateInfo { createBossDiaStep = step, createBossDiaNum = num, createReaderLvRate = rate };
    }

    static GameObject EnemyPrefab(string name)
    {
        var enemy = Obj(name);
        // Enemy prefabs start at y 150, and each sprite takes the prefab's name.
        enemy.transform.position = new Vector3(0, 150, 0);
        Add<SpriteRenderer>(enemy).sprite = new Sprite(name);
        Add<Enemy>(enemy);
        return Prefab(enemy);
    }

    static GameObject DamageText()
    {
        var go = Obj("DamageText");
        var move = Add<DamageTextMove>(go);
        move.textComponent = Add<Text>(go);
        move.outLinrComponent = Add<Outline>(go);
        // Critical hits use these two colors.
        move.criticalTextColor = new Color(1, 0.2f, 0, 1);
        move.criticalOutLineColor = new Color(1, 1, 0, 1);
        return Prefab(go);
    }

    static void BuildEnemyData(GameObject canvas)
    {
        var data = Add<EnemyDataGrp>(Obj("EnemyDataGrp", canvas));
        var go = data.gameObject;
        data.enemyNameText = Txt(go, "EnemyName");
        data.bossName = new string[Enum.GetValues(typeof(EnemyManager.ENEMY_NAME)).Length];
        // One name per ENEMY_NAME value, found by casting the index, so it must stay the same
        // length as the enum.
        for (int i = 0; i < data.bossName.Length; i++) data.bossName[i] = ((EnemyManager.ENEMY_NAME)i).ToString();
        data.enemyHP = Add<Slider>(Obj("EnemyHP", go));
        data.bossGage = Obj("BossGage", go);
        data.bossTime = Add<Slider>(Obj("BossTime", data.bossGage));
        data.bossSecond = Obj("BossSecond", go);
        data.bossTimeText = Txt(data.bossSecond, "BossTimeText");
    }

    static void BuildEnemyMarks(GameObject canvas)
    {
        var marks = Add<EnemyMarkGrp>(Obj("EnemyMarkGrp", canvas));
        marks.enemyMarkImage = new Image[10];
        // Ten mark images, Mark0 to Mark9, with five state sprites.
        for (int i = 0; i < 10; i++) marks.enemyMarkImage[i] = Img(marks.gameObject, "Mark" + i);
        marks.markSprite = new[] { new Sprite("MarkDefeated"), new Sprite("MarkNow"), new Sprite("MarkNext"), new Sprite("MarkBossNow"), new Sprite("MarkBoss") };
    }

    static void BuildMissions(MissionManager m)
    {
        // achieveNum and diamondNum pair up by index and have the same length in each mission. In
        // TAP_NUM, 100 pairs with 5.
        m.missionInfo = new[]
        {
            Mission(MissionManager.MISSION_TYPE.OPEN_ICON, "", "を開く", new long[] { 1, 1, 1, 1, 1, 1 }, new[] { 1, 1, 1, 1, 1, 1 }),
            Mission(MissionManager.MISSION_TYPE.TAP_NUM, "", "回タップする", new long[] { 10, 100, 1000 }, new[] { 2, 5, 10 }),
            Mission(MissionManager.MISSION_TYPE.MAX_STAGE, "ステージ", "に到達する", new long[] { 5, 20, 100 }, new[] { 3, 5, 10 }),
            Mission(MissionManager.MISSION_TYPE.GET_CHARA, "仲間を", "人集める", new long[] { 2, 4, 7 }, new[] { 3, 5, 10 }),
            Mission(MissionManager.MISSION_TYPE.TOTAL_POINT, "合計", "点獲得する", new long[] { 100, 1000 }, new[] { 3, 5 }),
        };
    }

    static MissionManager.MissionInfo Mission(MissionManager.MISSION_TYPE type, string text1, string text2, long[] achieve, int[] diamond)
    {
        return new MissionManager.MissionInfo { missionType = type, infoText1 = text1, infoText2 = text2, achieveNum = achieve, diamondNum = diamond };
    }

    static void BuildLog(LogManager m)
    {
        // Four log colors.
        m.logColor = new[] { Color.white, new Color(0, 1, 0, 1), new Color(0, 0.5f, 1, 1), new Color(1, 0, 0, 1) };
        m.specialAttackText1 = "一斉攻撃で";
        m.specialAttackText2 = "のダメージを与えた";
        var node = Obj("LogNode");
        Add<BattleLogNode>(node).logText = Add<Text>(node);
        var menu = Obj("BattleLogMenu");
        var content = Add<Content>(Obj("BattleContent", menu));
        // The battle log menu's Content uses the CLOSE icon type and has isBattleLog set.
        content.iconType = IconManager.ICON_TYPE.CLOSE;
        content.isBattleLog = true;
        content.nodePrefab = Prefab(node);
        m.logMenuPrefab = Prefab(menu);
    }

    static void BuildSpecialAttack(SpecialAttackManager m, GameObject canvas, AttackExecManager[] exec)
    {
        m.attackExecManagerScript = exec;
        m.specialAttackInfo = new SpecialAttackManager.SpecialAttackInfo[5];
        m.button = new Image[5];
        m.buttonGray = new Image[5];
        m.gageBg = new Image[5];
        m.gage = new Image[5];
        m.slider = new Slider[5];
        m.timeText = new Text[5];
        m.timeTextBg = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            // Attack i takes enum value i and unlock level 1 + 5·i, matching the reader skill
            // levels.
            m.specialAttackInfo[i] = new SpecialAttackManager.SpecialAttackInfo { specialAttackType = (SpecialAttackManager.SPECIAL_ATTACK_TYPE)i, limitLv = 1 + 5 * i };
            var b = Obj("SpecialButton" + i, canvas);
            m.button[i] = Add<Image>(b);
            m.buttonGray[i] = Img(b, "Gray");
            m.gageBg[i] = Img(b, "GageBg");
            m.gage[i] = Img(b, "Gage");
            m.slider[i] = Add<Slider>(Obj("Slider", b));
            m.timeTextBg[i] = Img(b, "TimeTextBg");
            m.timeText[i] = Txt(b, "TimeText");
        }
        m.gageSprite = new[] { new Sprite("GageCool"), new Sprite("GageReady") };
        // Four off texts but five on texts.
        m.attackEffectOffText = new[] { "チーム士気高揚の効果がきれました", "暴走の効果がきれました", "活路の効果がきれました", "荒稼ぎの効果がきれました" };
        m.attackOnText = new[] { "チーム士気高揚が使えるようになりました", "暴走が使えるようになりました", "活路が使えるようになりました", "荒稼ぎが使えるようになりました", "一斉攻撃が使えるようになりました" };
        m.cutInPrefab = CutIn("CutIn", 5);
    }

    static void BuildSound(SoundManager m)
    {
        int seCount = Enum.GetValues(typeof(SoundManager.SE)).Length;
        m.seClip = new AudioClip[seCount];
        // One 0.5-length clip per SE value, named through the enum.
        for (int i = 0; i < seCount; i++) m.seClip[i] = new AudioClip("SE_" + (SoundManager.SE)i, 0.5f);
        m.bgmClip = new[] { new AudioClip("BGM_MAIN", 120f), new AudioClip("BGM_BOSS", 90f), new AudioClip("BGM_BOSS_JIN", 4f) };
        // Both sources sit on the SoundManager's object: the first for effects, the second for
        // music.
        m.seSource = Add<AudioSource>(m.gameObject);
        m.bgmSource = Add<AudioSource>(m.gameObject);
    }

    static void BuildShop(ShopManager m, Purchaser purchaser, BoxGacha box1, BoxGacha box2)
    {
        m.bgSprite = Blanks("ShopBg", 4);
        m.boxGatyaScript = new[] { box1, box2 };
        // Three character ids and a final -1, lined up with the four sprites and pack names.
        m.pickupId = new[] { 4, 5, 6, -1 };
        m.pickupCharaSprite = Blanks("PickUp", 4);
        m.pickupCharaGoodsName = new[] { "岸本パック", "風パック", "和泉パック", "玄野コスチューム" };
        // Twelve goods held in parallel arrays indexed by order id.
        var names = new[] { "お得ダイヤセット", "ピックアップ1", "ピックアップ2", "ダイヤ100", "ダイヤ500", "ダイヤ1200", "ダイヤ2700", "ダイヤ7000", "ダイヤ13000", "仲間セットA", "仲間セットB", "最強応援セット" };
        var types = new[] { ShopManager.GOODS_TYPE.PICKUP_DIA_SET, ShopManager.GOODS_TYPE.PICKUP_CHARA, ShopManager.GOODS_TYPE.PICKUP_CHARA, ShopManager.GOODS_TYPE.DIA_SET_A, ShopManager.GOODS_TYPE.DIA_SET_B, ShopManager.GOODS_TYPE.DIA_SET_C, ShopManager.GOODS_TYPE.DIA_SET_D, ShopManager.GOODS_TYPE.DIA_SET_E, ShopManager.GOODS_TYPE.DIA_SET_E, ShopManager.GOODS_TYPE.CHARA_SET, ShopManager.GOODS_TYPE.CHARA_SET, ShopManager.GOODS_TYPE.DIA_SET_F };
        var charas = new[] { new int[0], new[] { 4 }, new[] { 5 }, new int[0], new int[0], new int[0], new int[0], new int[0], new int[0], new[] { 4, 5 }, new[] { 5, 6 }, new[] { 4, 5, 6 } };
        var dia = new[] { 50, 0, 0, 100, 500, 1200, 2700, 7000, 13000, 0, 0, 0 };
        var price = new[] { "¥120", "¥480", "¥480", "¥120", "¥480", "¥960", "¥1,960", "¥4,800", "¥9,800", "¥980", "¥980", "¥2,400" };
        m.shopInfo = new ShopManager.ShopInfo[12];
        purchaser.productInfo = new Purchaser.ProductInfo[12];
        for (int i = 0; i < 12; i++)
        {
            // isDetail is true only for indices 9, 10 and 11, the last three goods.
            m.shopInfo[i] = new ShopManager.ShopInfo { orderId = i, goodsType = types[i], getCharaId = charas[i], sprite = new Sprite("Goods" + i), isDetail = i >= 9, goodsName = names[i] };
            // The product id is built from the index, and the price and diamond count come from
            // the arrays above.
            purchaser.productInfo[i] = new Purchaser.ProductInfo { productId = "gantz.goods" + i, price = price[i], diamondNum = dia[i] };
        }
    }

    static void BuildIcons(IconManager m, GameObject canvas, RandomEntry randomEntry)
    {
        // Six names, but seven icons below; the ad icon is the seventh.
        m.iconName = new[] { "リーダー", "仲間", "ミッション", "ガンツルーム", "ショップ", "ステータス" };
        m.isOpenIcon = new bool[6];
        m.lightImage = new Image[4];
        var icons = new[] { "Icon1", "Icon2", "Icon3", "Icon4", "Icon5", "Icon6", "IconAd" };
        var types = new[] { IconManager.ICON_TYPE.READER, IconManager.ICON_TYPE.NAKAMA, IconManager.ICON_TYPE.MISSION, IconManager.ICON_TYPE.PERFECT_POINT, IconManager.ICON_TYPE.SHOP, IconManager.ICON_TYPE.STATUS, IconManager.ICON_TYPE.MAIN_ADS };
        m.uguiDataInfo = new IconManager.uguiData[icons.Length];
        // Every menu prefab is built before the loop, and menus[i] goes to icon i.
        var menus = new[] { MenuPrefabs.Reader(), MenuPrefabs.Nakama(), MenuPrefabs.Mission(), MenuPrefabs.GantzRoom(), MenuPrefabs.Shop(), MenuPrefabs.Status(), MenuPrefabs.AdsMain() };
        for (int i = 0; i < icons.Length; i++)
        {
            // The icon bar along the bottom of the screen; a touch on an icon is not a tap on the enemy.
            var go = Obj(icons[i], canvas);
            // Icons are 91 apart and centred on i = 3: x is -273 for i = 0 and 273 for i = 6, at y
            // -518.
            go.transform.localPosition = new Vector3(91 * (i - 3), -518, 0);
            m.uguiDataInfo[i] = new IconManager.uguiData { uguiButton = go, hitRange = new Vector3(45, 50, 0) };
            var icon = Add<Icon>(go);
            icon.iconType = types[i];
            icon.menuPrefab = menus[i];
            icon.iconManagerScript = m;
            icon.randomEntryScript = randomEntry;
            icon.adWeight = new[] { 50, 50 };
            icon.adText_Dia = "動画を見てダイヤをもらおう";
            icon.adText_Money = new[] { "動画を見て1分間お金UP", "動画を見て2分間お金UP", "動画を見て3分間お金UP", "動画を見て4分間お金UP" };
            // Only the first four icons get a light, and it starts off.
            if (i < 4)
            {
                m.lightImage[i] = Img(go, "Light");
                m.lightImage[i].enabled = false;
            }
            // Only the first two icons get a new mark, and only the first has isReader set.
            if (i < 2)
            {
                var newMark = Add<MainIconNewMark>(go);
                newMark.isReader = i == 0;
                newMark.image = Img(go, "New");
            }
        }
        // "Icon4" is the loop's i = 3, so this must run after the loop.
        m.roomEffect = Img(GameObject.Find("Icon4"), "RoomEffect");
    }

    // Helpers: the editor's work of making objects and filling the inspector.
    public static GameObject Obj(string name, GameObject parent = null)
    {
        // The false keeps the child's local position, rotation and scale as they are instead of
        // adjusting them to keep its world placement.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    public static Text Txt(GameObject parent, string name, string text = "")
    {
        var t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    public static Image Img(GameObject parent, string name)
    {
        var image = Add<Image>(Obj(name, parent));
        // Each image gets a sprite named after its object.
        image.sprite = new Sprite(name);
        return image;
    }

    public static Sprite[] Blanks(string prefix, int count)
    {
        var sprites = new Sprite[count];
        // Names are the prefix plus the index: ("Wait0_", 4) gives Wait0_0 to Wait0_3.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite(prefix + i);
        return sprites;
    }

    public static GameObject Prefab(GameObject root)
    {
        // Every prefab in this file and in MenuPrefabs goes through this one method.
        return Engine.Prefab(root);
    }

    // A window with a message; the caller adds its buttons and makes it a prefab.
    public static GameObject Window(string name, string message)
    {
        // Returns the root, not a prefab.
        var root = Obj(name);
        Txt(root, "Message", message);
        return root;
    }

    static GameObject TextPrefab(string name, string text)
    {
        var go = Obj(name);
        var notBuy = Add<NotBuyText>(go);
        notBuy.text = Add<Text>(go);
        notBuy.text.text = text;
        return Prefab(go);
    }

    // An effect that plays its frames once and removes itself.
    public static GameObject EffectPrefab(string name)
    {
        // Six frames named after the effect, and isAttackEffect is set on every effect made here.
        var go = Obj(name);
        var effect = Add<TapEffect>(go);
        effect.image = Add<Image>(go);
        effect.isAttackEffect = true;
        effect.animSprite = Blanks(name, 6);
        return Prefab(go);
    }

    static GameObject CutIn(string name, int count)
    {
        var go = Obj(name);
        var cutIn = Add<CutInMove>(go);
        cutIn.image = Add<Image>(go);
        // One frame per cut-in, named CutIn0 onward.
        cutIn.cutInSprite = Blanks(name, count);
        return Prefab(go);
    }

    static GameObject BuildReaderDetail()
    {
        var go = Obj("ReaderDetailWindow");
        var w = Add<ReaderDetailWindow>(go);
        // Five skill rows, with info and level texts as siblings.
        w.skillInfoText = new Text[5];
        w.skillLvText = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            w.skillInfoText[i] = Txt(go, "SkillInfo" + i);
            w.skillLvText[i] = Txt(go, "SkillLv" + i);
        }
        w.charaLvText = Txt(go, "CharaLv");
        w.charaStrText = Txt(go, "CharaStr");
        w.charaDetailText = Txt(go, "CharaDetail");
        w.weaponText = Txt(go, "Weapon");
        w.weaponStrText = Txt(go, "WeaponStr");
        w.costumeChangeButton = Obj("CostumeChangeButton", go);
        w.charaIcon = Img(go, "CharaIcon");
        return Prefab(go);
    }

    static GameObject BuildNakamaDetail()
    {
        var go = Obj("NakamaDetailWindow");
        var w = Add<CharaDetailWindow>(go);
        w.bgSprite = Blanks("SkillBg", 6);
        w.buttonSprite = new[] { new Sprite("ButtonLvUp"), new Sprite("ButtonUnlock") };
        w.charaDetailText = Txt(go, "CharaDetail");
        w.nameText = Txt(go, "Name");
        w.charaLvText = Txt(go, "CharaLv");
        w.strText = Txt(go, "Str");
        w.weaponText = Txt(go, "Weapon");
        w.weaponStrText = Txt(go, "WeaponStr");
        w.charaIconImage = Img(go, "CharaIcon");
        w.weaponIcon = Img(go, "WeaponIcon");
        w.costumeChangeButton = Obj("CostumeChangeButton", go);
        // SkillGrp1 is not kept in a field; only groups 2 and 3 are.
        var grp1 = Obj("SkillGrp1", go);
        w.skillGrp2 = Obj("SkillGrp2", go);
        w.skillGrp3 = Obj("SkillGrp3", go);
        var grps = new[] { grp1, w.skillGrp2, w.skillGrp3 };
        // Rows are the kind of part and columns are the group. [0, k] is the name text of group k,
        // and the lines below copy column k into the fields numbered k + 1.
        var texts = new Text[5, 3];
        var images = new Image[5, 3];
        for (int k = 0; k < 3; k++)
        {
            texts[0, k] = Txt(grps[k], "SkillName");
            texts[1, k] = Txt(grps[k], "SkillLv");
            texts[2, k] = Txt(grps[k], "Cost");
            texts[3, k] = Txt(grps[k], "ButtonText");
            texts[4, k] = Txt(grps[k], "SkillInfo");
            images[0, k] = Img(grps[k], "SkillBg");
            images[1, k] = Img(grps[k], "SkillIcon");
            images[2, k] = Img(grps[k], "Button");
            images[3, k] = Img(grps[k], "Gray");
            images[4, k] = Img(grps[k], "New");
        }
        w.skillNameText1 = texts[0, 0]; w.skillNameText2 = texts[0, 1]; w.skillNameText3 = texts[0, 2];
        w.skillLvText1 = texts[1, 0]; w.skillLvText2 = texts[1, 1]; w.skillLvText3 = texts[1, 2];
        w.costText1 = texts[2, 0]; w.costText2 = texts[2, 1]; w.costText3 = texts[2, 2];
        w.buttonText1 = texts[3, 0]; w.buttonText2 = texts[3, 1]; w.buttonText3 = texts[3, 2];
        w.skillInfoText1 = texts[4, 0]; w.skillInfoText2 = texts[4, 1]; w.skillInfoText3 = texts[4, 2];
        w.skillBg1 = images[0, 0]; w.skillBg2 = images[0, 1]; w.skillBg3 = images[0, 2];
        w.skillIcon1 = images[1, 0]; w.skillIcon2 = images[1, 1]; w.skillIcon3 = images[1, 2];
        w.buttonImage1 = images[2, 0]; w.buttonImage2 = images[2, 1]; w.buttonImage3 = images[2, 2];
        w.buttonGray1 = images[3, 0]; w.buttonGray2 = images[3, 1]; w.buttonGray3 = images[3, 2];
        w.newIcon1 = images[4, 0]; w.newIcon2 = images[4, 1]; w.newIcon3 = images[4, 2];
        return Prefab(go);
    }
}
