/*
 * Keeps each character's stats and drives the party's per-frame combat state: timed companion
 * attacks, a serious-injury countdown that ends in death, and three timed death skills that change
 * the shared attack rates. Awake fills the geometric growth factors that SetStrList and
 * SetBuyCostList use to build per-level strength and cost tables, so Awake must run before Load or
 * SetCharaCostList recompute them. Damage getters combine table strength, weapon strength and rate
 * values from other managers. Save and Load keep progress in PlayerPrefs, bools as strings and the
 * tap record as a decimal string. Index 0 is handled as the leader throughout.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaManager : MonoBehaviour {

    /// <summary>
    /// Per-character record edited in the inspector and filled at runtime; the two decimal arrays
    /// are per-level tables built by SetStrList and SetBuyCostList or read back in Load and
    /// SetCharaCostList.
    /// </summary>
    [System.Serializable] public class CharaInfo
    {
        public int charaId;
        public string charaName;
        public int charaLv;
        public double baseStr;
        public double baseBuyCost;
        public float baseAttackSpeed;
        /// <summary>
        /// strList[k] holds the strength for level k+1, since GetBaseStr reads strList[charaLv -
        /// 1]; charaLv must be at least 1 before it is read, which GetNakamaSumStr and
        /// GetReaderSkill5Str check first.
        /// </summary>
        public decimal[] strList = new decimal[999];
        /// <summary>
        /// buyCostList[charaLv] is the price of the next level, so index 0 is the cost of
        /// recruiting a level 0 character.
        /// </summary>
        public decimal[] buyCostList = new decimal[999];
        public int dieWeight;
        public bool isDie;
        public SkillManager.SKILL_TYPE skill1;
        public SkillManager.SKILL_TYPE skill2;
        public SkillManager.SKILL_TYPE skill3;
        /// <summary>
        /// While deathFlag is set, Update adds game time to deathCount; at deathTimingMax the
        /// character dies, and an active IMMORTAL skill clears both instead.
        /// </summary>
        public bool deathFlag;
        public float deathCount;
        public bool isGet;
        [TextArea(1, 3)]public string DetailCharaText;
        /// <summary>
        /// Counts suit damage hits; AddSuitCount raises deathFlag and returns this to 0 once it
        /// passes the SUIT_NUM skill rate.
        /// </summary>
        public int suitCount;
        /// <summary>
        /// Cast to int to index isDeathSkill, deathSkillCount and the on/off text arrays when this
        /// character dies.
        /// </summary>
        public CharaManager.DEATH_SKILL_TYPE deathSkillType;

        public int weaponLv;
        public string weaponName;
        public string weaponChangeName;
        public float baseWeaponStr;
        public float baseWeaponChangeStr;
        public Sprite weaponSprite;
        public Sprite weaponChangeSprite;

        public string[] normalSeriph;
        public string[] deathFlagSeriph;
        public string[] deathSeriph;

        public bool isBuy;
        public bool isBuyCostume;
        /// <summary>
        /// When true, the alternate weapon name, sprite, strength and icon are used, and the
        /// leader's damage getters apply an extra ×1.1.
        /// </summary>
        public bool costumeChange;
    }

    private decimal nowTapDamageRecord = 0;

    /// <summary>
    /// Seconds since each character's last attack, indexed by character id; sized 15, so charaInfo
    /// must not grow past 15 entries or Update and TenseiReset index past it.
    /// </summary>
    private float[] attackCount = new float[15];
    public int weaponLvMax = 50;

    /// <summary>
    /// Index 0 is the leader; Update's attack and death loop starts at 1, so the leader is never
    /// auto-attacked with nor killed by the countdown.
    /// </summary>
    public CharaInfo[] charaInfo = new CharaInfo[10];

    public Sprite[] charaIconSprite;
    public Sprite[] charaIconChangeSprite;

    //重症化の時間
    public float deathTimingMax = 10;
    /// <summary>
    /// 死亡時の効果
    /// </summary>
    public enum DEATH_SKILL_TYPE
    {
        ATTACK_POWER_UP = 0,//攻撃力UP
        ATTACK_SPEED_UP,//攻撃速度UP
        IMMORTAL,//不死身
    }
    /// <summary>
    /// isDeathSkill and deathSkillCount are indexed by DEATH_SKILL_TYPE, so these arrays and
    /// deathSkillCountMax need one slot per enum member, in enum order.
    /// </summary>
    private bool[] isDeathSkill = new bool[3];
    private float[] deathSkillCount = new float[3];
    public float[] deathSkillCountMax = new float[3] { 15, 15, 15 };
    public float deathAttackPowerRate = 1.1f;//攻撃力UPの能力が発動時乗算する倍率
    /// <summary>
    /// GetSumAttackSpeed treats the speed value as the seconds between attacks, so a rate below 1
    /// makes attacks come sooner.
    /// </summary>
    public float deathAttackSpeedRate = 0.9f;//攻撃速度UPの能力が発動時乗算する倍率
    /// <summary>
    /// These current rates stay at 1 while the matching death skill is off; UpdateDeathSkill swaps
    /// in the configured rate each frame the skill is on.
    /// </summary>
    private float nowDeathAttackPowerRate = 1;
    private float nowDeathAttackSpeedRate = 1;
    //通常セリフが発生する時間
    public float normalSeriphCountMax = 10;
    private float normalSeriphCount;

    public GameObject readerDetailPrefab;
    public GameObject nakamaDetailPrefab;

    public GameObject deathCutInPrefab;

    //デスキルが発動しましたの文字列
    public string[] deathSkillOnText;
    //デスキルが解除されましたの文字列
    public string[] deathSkillOFFText;

    /// <summary>
    /// False means a death skill was switched on and its "off" message is still owed;
    /// UpdateDeathSkill prints it once and sets this back to true. Starting true keeps the off text
    /// from appearing at launch.
    /// </summary>
    private bool[] isCreateDeathSkillLog = new bool[3] { true, true, true };

    //重症化セリフ
    public string[] gantzRandomSeriph;

    /// <summary>
    /// Growth factors shared by all characters: index i holds rateA raised to i+1, and index 0 is
    /// 0; 1000 entries cover the 999 table levels.
    /// </summary>
    private decimal[] powerList = new decimal[1000];
    private decimal[] costList = new decimal[1000];

    /// <summary>
    /// Set by SetCharaCostList so the cost tables are built or loaded once per instance.
    /// </summary>
    private bool isCostList = false;

    /// <summary>
    /// Number of levels priced together by GetBuyCostListPlus1 and GetBuyCostListPlus2.
    /// </summary>
    public int longPresslvUp1 = 10;
    public int longPresslvUp2 = 100;

    /// <summary>
    /// Precomputes the growth factors before Load needs them, then registers with the
    /// SuitExecManager and starts its exec 0 when IsFinish reports true.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < 1000; i++)
        {
            if (i == 0)
            {
                powerList[0] = new decimal(0);
                costList[0] = new decimal(0);
            }
            else
            {
                // PowerDecimal multiplies step by step, so index 999 multiplies the rate 1000
                // times; decimal multiplication throws OverflowException once the result passes
                // about 7.9e28, which a rate of 1.07 would reach. With a rate of 1.01, index 1 is
                // 1.01² = 1.0201.
                powerList[i] = PowerDecimal((decimal)ScriptManager.gameManagerScript.GetStrRateA(), i + 1);
                costList[i] = PowerDecimal((decimal)ScriptManager.gameManagerScript.GetBuyCostRateA(), i + 1);
            }
        }

        GameObject.Find("SuitExecManager").GetComponent<ExecManager>().SetExecObject(gameObject);
        if (GameObject.Find("SuitExecManager").GetComponent<ExecManager>().IsFinish())
        {
            GameObject.Find("SuitExecManager").GetComponent<ExecManager>().StartExec(0);
        }
    }

    void Start()
    {
    }

    //全員分のスーツ耐久度を0にする
    private void Exec()
    {
        ResetSuit();
    }

    public void ExecFromLoad()
    {
        ResetSuit();
    }

    /// <summary>
    /// 重症化セリフをランダムで取得
    /// </summary>
    public string GetRandomGantzSeriph()
    {
        // Random.Range with int bounds excludes the upper bound, so every line can be picked; an
        // empty array gives index 0 and the lookup throws.
        int index = Random.Range(0, gantzRandomSeriph.Length);
        return gantzRandomSeriph[index];
    }

    /// <summary>
    /// Death skills update first so their rates are current for this frame's attack checks, and
    /// they keep timing even when the early returns below skip the rest.
    /// </summary>
    void Update () {
        UpdateDeathSkill();
        // When the timer is due while HelpManager exists, the whole method returns before attacks
        // and injury countdowns run; the timer stays at its max, so this repeats each frame until
        // the help object is gone.
        if(normalSeriphCount >= normalSeriphCountMax)
        {
            if(GameObject.Find("HelpManager") != null)
            {
                return;
            }
            CreateNormalSeriph();
            normalSeriphCount = 0;
        }
        normalSeriphCount += GameManager.deltaTime;

        // Any of these windows being open pauses companion attacks and injury countdowns; the line
        // timer and death skill timers above have already advanced this frame.
        if (GameObject.Find("reviewBossWindow(Clone)") != null
            || GameObject.Find("TwitterBossWindow(Clone)") != null
            || GameObject.Find("ReaderDetailWindow(Clone)") != null
            || GameObject.Find("NakamaDetailWindow(Clone)") != null
            || GameObject.Find("GantzRoomMenu(Clone)") != null
            || GameObject.Find("StatusMenu(Clone)") != null
            || GameObject.Find("ShopDetail1(Clone)") != null
            || GameObject.Find("ShopDetail2(Clone)") != null
            || GameObject.Find("ShopDetail3(Clone)") != null
            || GameObject.Find("BackKeyPanel") != null
            || GameObject.Find("AdsBossWindow(Clone)") != null
             || GameObject.Find("AdsMainWindow(Clone)") != null
            )
        {
            return;
        }

        for (int i = 1; i < charaInfo.Length; i++)
        {
            if(charaInfo[i].charaLv > 0)
            {
                // An attack fires when an enemy exists, the character is alive and the elapsed
                // time has reached the interval; attackCount keeps growing with no enemy, so the
                // next enemy is hit at once.
                if (ScriptManager.enemyManagerScript.GetEnemyPrefabData() != null && !GetIsDie(i) && GetSumAttackSpeed(i) <= attackCount[i])
                {
                    GameObject.Find("Chara" + i).GetComponent<CharaMove>().SetAnimState(CharaMove.ANIM_STATE.ATTACK);
                    attackCount[i] = 0;
                }
                attackCount[i] += GameManager.deltaTime;
            }
     
            if (charaInfo[i].deathFlag)
            {
                // IMMORTAL cancels the pending countdown instead of pausing it, so the character
                // starts again at 0 if flagged later.
                if (GetIsDeathSkill_IMMORTAL())
                {
                    charaInfo[i].deathFlag = false;
                    charaInfo[i].deathCount = 0;
                    continue;
                }
                charaInfo[i].deathCount += GameManager.deltaTime;
                // With the default deathTimingMax of 10, a flagged character dies after 10 seconds
                // of unpaused game time. CreateDeathSeriph runs before SetIsDie, so the dying
                // character can still be the one whose line is shown.
                if(charaInfo[i].deathCount >= deathTimingMax)
                {
                    ScriptManager.logManagerScript.CreateInformation(charaInfo[i].charaName +
                    "がやられた"
              , LogManager.LOG_COLOR.RED);
                    CreateDeathSeriph();
                    SetIsDie(i, true);
                    GameObject death = Instantiate(deathCutInPrefab);
                    death.transform.SetParent(GameObject.Find("Canvas").transform, false);
                    death.GetComponent<CutInMove>().Init(i);
                    charaInfo[i].deathFlag = false;
                    charaInfo[i].deathCount = 0;
                    string charaName = "Chara" + i;
                    var effectManager = GameObject.Find("effectManager").GetComponent<effectManager>();
                    // Needs an object named "Chara" plus the id in the scene to place the death
                    // effect.
                    effectManager.CreateEffect(effectManager.EFFECTLIST.DEATH, GameObject.Find(charaName).gameObject.transform.position, Vector3.zero);
                }
            }
        }
    }

    /// <summary>
    /// Returns the attack interval in seconds: base × special attack rate × death speed rate, with
    /// a further ×0.7 while the ShopOmakeSpeedExecManager is not finished. Base 2 with the speed
    /// skill on gives 2 × 1 × 0.9 = 1.8 s, or 1.26 s with the ×0.7.
    /// </summary>
    public float GetSumAttackSpeed(int id)
    {
        if(GameObject.Find("ShopOmakeSpeedExecManager").GetComponent<ExecManager>().IsFinish())
        {
            return charaInfo[id].baseAttackSpeed * ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_SPEED) * nowDeathAttackSpeedRate;
        }
        return charaInfo[id].baseAttackSpeed * ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_SPEED) * nowDeathAttackSpeedRate * 0.7f;
    }

    /// <summary>
    /// 通常セリフ発生
    /// </summary>
    void CreateNormalSeriph()
    {
        ScriptManager.randomEntryScript.Init();
        for (int i = 0; i < charaInfo.Length; i++)
        {
            if (
                !charaInfo[i].isDie
                && charaInfo[i].charaLv > 0
                && charaInfo[i].normalSeriph.Length > 0
                )
            {
                ScriptManager.randomEntryScript.Add(i, 1);
            }
        }

        int ran = ScriptManager.randomEntryScript.Get();
        int index = Random.Range(0, charaInfo[ran].normalSeriph.Length);

        ScriptManager.logManagerScript.CreateInformation(charaInfo[ran].normalSeriph[index]
            , LogManager.LOG_COLOR.NORMAL);
    }

    /// <summary>
    /// 死亡セリフ発生
    /// </summary>
    void CreateDeathSeriph()
    {
        ScriptManager.randomEntryScript.Init();
        for (int i = 0; i < charaInfo.Length; i++)
        {
            if (
                !charaInfo[i].isDie
                && charaInfo[i].charaLv > 0
                && charaInfo[i].deathSeriph.Length > 0
                )
            {
                ScriptManager.randomEntryScript.Add(i, 1);
            }
        }

        int ran = ScriptManager.randomEntryScript.Get();
        int index = Random.Range(0, charaInfo[ran].deathSeriph.Length);

        Debug.Log("entryId====" + ran + " randomIndex====" + index);
        ScriptManager.logManagerScript.CreateInformation(charaInfo[ran].deathSeriph[index]
            , LogManager.LOG_COLOR.NORMAL);
    }

    /// <summary>
    /// While a skill is on, its rate is applied and its timer advances; once the timer reaches
    /// deathSkillCountMax (15 s by default) the flag drops, and next frame the else branch logs the
    /// off text once and resets the rate to 1. IMMORTAL has no rate here and is read through
    /// GetIsDeathSkill_IMMORTAL.
    /// </summary>
    void UpdateDeathSkill()
    {
        for(int i = 0; i < isDeathSkill.Length; i++)
        {
            if (isDeathSkill[i])
            {
                switch ((CharaManager.DEATH_SKILL_TYPE)i)
                {
                    case CharaManager.DEATH_SKILL_TYPE.ATTACK_POWER_UP:
                        nowDeathAttackPowerRate = deathAttackPowerRate;
                        break;
                    case CharaManager.DEATH_SKILL_TYPE.ATTACK_SPEED_UP:
                        nowDeathAttackSpeedRate = deathAttackSpeedRate;
                        break;
                }
                deathSkillCount[i] += GameManager.deltaTime;
                if (deathSkillCount[i] >= deathSkillCountMax[i])
                {
                    isDeathSkill[i] = false;
                }
            }
            else
            {
                if(isCreateDeathSkillLog[i] == false)
                {
                    ScriptManager.logManagerScript.CreateInformation(deathSkillOFFText[i]
                          , LogManager.LOG_COLOR.RED);
                    isCreateDeathSkillLog[i] = true;
                }
                switch ((CharaManager.DEATH_SKILL_TYPE)i)
                {
                    case CharaManager.DEATH_SKILL_TYPE.ATTACK_POWER_UP:
                        nowDeathAttackPowerRate = 1;
                        break;
                    case CharaManager.DEATH_SKILL_TYPE.ATTACK_SPEED_UP:
                        nowDeathAttackSpeedRate = 1;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// レベル取得
    /// </summary>
    public int GetCharaLv(int id)
    {
        return charaInfo[id].charaLv;
    }

    /// <summary>
    /// 武器レベル取得
    /// </summary>
    public int GetWeaponLv(int id)
    {
        return charaInfo[id].weaponLv;
    }

    /// <summary>
    /// The costume flag chooses between the two weapon names, as in GetWeaponIconSprite and
    /// GetWeaponStr.
    /// </summary>
    public string GetWeaponName(int id)
    {
        if(charaInfo[id].costumeChange == true)
        {
            return charaInfo[id].weaponChangeName;
        }
        else
        {
            return charaInfo[id].weaponName;
        }
    }

    /// <summary>
    /// レベルアップ
    /// </summary>
    public void AddCharaLv(int id)
    {
        if(charaInfo[id].charaLv == 0)
        {
            charaInfo[id].isGet = true;
            if (charaInfo[id].weaponLv == 0)
            {
                charaInfo[id].weaponLv = 1;
            }
            ScriptManager.logManagerScript.CreateInformation(
           charaInfo[id].charaName +
           "が仲間になった"
           , LogManager.LOG_COLOR.GREEN);
        }
        charaInfo[id].charaLv++;

        // The clamp keeps charaLv within 999, so strList[charaLv - 1] never passes index 998.
        charaInfo[id].charaLv = Mathf.Clamp(charaInfo[id].charaLv, 0, 999);
        // Only the leader's level-ups trigger the special attack check.
        if (id == 0)
        {
            ScriptManager.specialAttackManagerScript.CheckSpecialAttack();
        }
    }

    /// <summary>
    /// Marks the character bought and saves isBuy at once; a level 0 character is set to level 1
    /// with weapon level 1, without the clamp or special attack check AddCharaLv does.
    /// </summary>
    public void OnIsBuy(int id)
    {
        charaInfo[id].isGet = true;
        charaInfo[id].isBuy = true;
        DiscretenessCharaSave(id);
        if (charaInfo[id].charaLv == 0)
        {
            charaInfo[id].weaponLv = 1;
            ScriptManager.logManagerScript.CreateInformation(
            charaInfo[id].charaName +
            "が仲間になった"
            , LogManager.LOG_COLOR.GREEN);
            charaInfo[id].charaLv++;
        }
    }

    /// <summary>
    /// -1 and -2 stand for the costume purchases of characters 0 and 6; other ids return the
    /// character's own bought flag.
    /// </summary>
    public bool GetIsBuy(int id)
    {
        if(id == -1)
        {
            return ScriptManager.charaManagerScript.GetIsBuyCostume(0);
        }
        if(id == -2)
        {
            return ScriptManager.charaManagerScript.GetIsBuyCostume(6);
        }
        return charaInfo[id].isBuy;
    }

    /// <summary>
    /// Writes the current costume flags to PlayerPrefs every time it is read.
    /// </summary>
    public bool GetIsBuyCostume(int id)
    {
        DiscretenessCostumeSave(id);
        return charaInfo[id].isBuyCostume;
    }


    /// <summary>
    /// Buying a costume also buys the character when it is not yet bought, levelling a level 0 one
    /// to 1 through AddCharaLv, before the costume is marked bought.
    /// </summary>
    public void OnIsBuyCostume(int id)
    {
        if(charaInfo[id].isBuy == false)
        {
            DiscretenessCharaSave(id);
            charaInfo[id].isBuy = true;
            if (charaInfo[id].charaLv == 0)
            {
                AddCharaLv(id);
            }
        }
        DiscretenessCostumeSave(id);
        charaInfo[id].isBuyCostume = true;
    }

    public void SetCostumeChange(int id, bool setState)
    {
        charaInfo[id].costumeChange = setState;
    }

    public bool GetCostumeChange(int id)
    {
        return charaInfo[id].costumeChange;
    }

    /// <summary>
    /// 武器の攻撃力取得
    /// </summary>
    public decimal GetWeaponStr(int id, bool isLvUp = false)
    {
        if(isLvUp == false)
        {
            if(GetWeaponLv(id) == 1)
            {
                if (charaInfo[id].costumeChange == true)
                {
                    // The float product is cast to decimal, so results carry float precision.
                    return (decimal)(charaInfo[id].baseWeaponChangeStr * GetWeaponLv(id) * 0.5f);
                }
                else
                {
                    return (decimal)(charaInfo[id].baseWeaponStr * GetWeaponLv(id) * 0.5f);
                }
            }
            else if(GetWeaponLv(id) == 0)
            {
                return new decimal(0);
            }
            else
            {
                if (charaInfo[id].costumeChange == true)
                {
                    return (decimal)(charaInfo[id].baseWeaponChangeStr * 1 * 0.5f) + (decimal)(charaInfo[id].baseWeaponChangeStr * (GetWeaponLv(id) - 1));
                }
                else
                {
                    return (decimal)(charaInfo[id].baseWeaponStr * 1 * 0.5f) + (decimal)(charaInfo[id].baseWeaponStr * (GetWeaponLv(id) - 1));
                }
            }
        }
        else
        {
            if (charaInfo[id].costumeChange == true)
            {
                return (decimal)(charaInfo[id].baseWeaponChangeStr * 1 * 0.5f) + (decimal)(charaInfo[id].baseWeaponChangeStr * (GetWeaponLv(id)));
            }
            else
            {
                return (decimal)(charaInfo[id].baseWeaponStr * 1 * 0.5f) + (decimal)(charaInfo[id].baseWeaponStr * (GetWeaponLv(id)));
            }
        }
    }
    public void AddWeaponLv(int id)
    {
        charaInfo[id].weaponLv++;
    }

    /// <summary>
    /// 武器強化上限取得
    /// </summary>
    public int GetWeaponLvMax()
    {
        return weaponLvMax;
    }

    /// <summary>
    /// 死亡フラグ取得
    /// </summary>
    public bool GetIsDie(int id)
    {
        return charaInfo[id].isDie;
    }

    /// <summary>
    /// 死亡フラグ設定
    /// </summary>
    void SetIsDie(int id, bool setState)
    {
        charaInfo[id].isDie = setState;
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.NAKAMA_DEAD);
        var death = GameObject.Find("DeathEffect").GetComponent<DeathEffectMove>();
        death.SetMove();
        isDeathSkill[(int)charaInfo[id].deathSkillType] = true;
        // The timer restarts at 0, so another death with the same skill type extends the skill to
        // a full duration again.
        deathSkillCount[(int)charaInfo[id].deathSkillType] = 0;
        ScriptManager.logManagerScript.CreateInformation(deathSkillOnText[(int)charaInfo[id].deathSkillType]
        , LogManager.LOG_COLOR.BLUE);
        isCreateDeathSkillLog[(int)charaInfo[id].deathSkillType] = false;
    }
    public bool GetIsDeathSkill_IMMORTAL()
    {
        return isDeathSkill[(int)CharaManager.DEATH_SKILL_TYPE.IMMORTAL];
    }

    public int GetDieWeight(int id)
    {
        return charaInfo[id].dieWeight;
    }

    public int GetCharaMax()
    {
        return charaInfo.Length;
    }

    public int GetCharaId(int id)
    {
        return charaInfo[id].charaId;
    }

    public decimal GetBaseStr(int id)
    {
        return charaInfo[id].strList[charaInfo[id].charaLv - 1];
    }

    /// <summary>
    /// Leader tap damage: (level strength + weapon strength) × (special rate + death power rate +
    /// tap skill rate). The sum has a baseline of 1 from the death rate, so base 100, weapon 5 and
    /// special rate 1 give 105 × 2 = 210. A costume multiplies by 1.1 (231), an unfinished
    /// ShopOmakeStrExecManager by 1.5 (315), both 346.5.
    /// </summary>
    public decimal GetPlayerSumStr()
    {
        if (GameObject.Find("ShopOmakeStrExecManager").GetComponent<ExecManager>().IsFinish())
        {
            if (charaInfo[0].costumeChange)
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            ((decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP))) * new decimal(1.1f);
            }
            else
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            ((decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP)));
            }
        }
        else
        {
            if(charaInfo[0].costumeChange)
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            ((decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP))
                * new decimal(1.5f) * new decimal(1.1f));
            }
            else
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            ((decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP))
                * new decimal(1.5f));
            }
        }
    }

    /// <summary>
    /// Same as GetPlayerSumStr with the CRITICAL_POWER_UP rate added into the summed rate.
    /// </summary>
    public decimal GetPlayerCriticalSumStr()
    {
        if (GameObject.Find("ShopOmakeStrExecManager").GetComponent<ExecManager>().IsFinish())
        {
            if (charaInfo[0].costumeChange)
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER)
            + (decimal)nowDeathAttackPowerRate
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP)
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CRITICAL_POWER_UP))
            * new decimal(1.1f);
            }
            else
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER)
            + (decimal)nowDeathAttackPowerRate
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP)
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CRITICAL_POWER_UP));
            }
        }
        else
        {
            if (charaInfo[0].costumeChange)
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER)
            + (decimal)nowDeathAttackPowerRate
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP)
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CRITICAL_POWER_UP))
            * new decimal(1.5f) * new decimal(1.1f);
            }
            else
            {
                return (GetBaseStr(0) + GetWeaponStr(0)) * (
            (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER)
            + (decimal)nowDeathAttackPowerRate
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP)
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CRITICAL_POWER_UP))
            * new decimal(1.5f);
            }
        }
    }

    /// <summary>
    /// Adds (level strength + weapon strength) of every alive, recruited character, adds each one's
    /// rate sum (the leader's also holding the tap skill rate), then multiplies the two sums and
    /// the reader STR_RATE_UP rate. Two characters of 100 and 50 with rate sums of 2 each give 150
    /// × 4 × that rate.
    /// </summary>
    public decimal GetReaderSkill5Str()
    {
        decimal baseStrSum = new decimal(0);
        decimal rateSum = new decimal(0);
        for (int i = 0; i < charaInfo.Length; i++)
        {
            if (!charaInfo[i].isDie && GetCharaLv(i) > 0)
            {
                baseStrSum += (GetBaseStr(i) + GetWeaponStr(i));
                if (i == 0)
                {
                    rateSum += (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP);
                }
                else
                {
                    rateSum += (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate;
                }
            }
        }
        return baseStrSum
             * rateSum
             * (decimal)ScriptManager.skillManagerScript.GetReaderSkillRate(SkillManager.SKILL_TYPE.STR_RATE_UP);
    }

    /// <summary>
    /// Uses the configured deathAttackPowerRate instead of the current one and leaves out the
    /// special attack rate, so the value does not change while those skills turn on and off.
    /// </summary>
    public decimal GetMaxCriticalDamage()
    {
        return (GetBaseStr(0) + GetWeaponStr(0)) *
            ((decimal)deathAttackPowerRate
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TAP_DAMAGE_UP)
            + (decimal)ScriptManager.skillManagerScript.GetReaderSkillRate(SkillManager.SKILL_TYPE.CRITICAL_POWER_DOWN)
            + (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CRITICAL_POWER_UP));
    }

    /// <summary>
    /// Companion damage: 0 before recruitment, else (level strength + weapon strength) × (special
    /// rate + death power rate), ×1.5 while the ShopOmakeStrExecManager is not finished; no costume
    /// factor applies here.
    /// </summary>
    public decimal GetNakamaSumStr(int id)
    {
        if(charaInfo[id].charaLv == 0)
        {
            return new decimal(0);
        }
        else
        {
            if (GameObject.Find("ShopOmakeStrExecManager").GetComponent<ExecManager>().IsFinish())
            {
                return (GetBaseStr(id) + GetWeaponStr(id)) * (
             (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate);
            }
            else
            {
                return (GetBaseStr(id) + GetWeaponStr(id)) * (
             (decimal)ScriptManager.specialAttackManagerScript.GetNowRate(RATE_TYPE.ATTACK_POWER) + (decimal)nowDeathAttackPowerRate) * new decimal(1.5f);
            }
        }
    }

    public decimal GetNowTapDamageRecord()
    {
        return nowTapDamageRecord;
    }

    /// <summary>
    /// Overwrites the record and logs without comparing, so the caller decides whether the new
    /// damage is higher.
    /// </summary>
    public void SetNowTapDamageRecord(decimal setDamage)
    {
        nowTapDamageRecord = setDamage;
        ScriptManager.logManagerScript.CreateInformation("最大ダメージを更新した",  LogManager.LOG_COLOR.GREEN);
    }

    public string GetCharaName(int id)
    {
        return charaInfo[id].charaName;
    }

    /// <summary>
    /// Price of the next level, scaled by the CHARA_COST_DOWN skill rate.
    /// </summary>
    public decimal GetBuyCostList(int id)
    {
        return charaInfo[id].buyCostList[charaInfo[id].charaLv] * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CHARA_COST_DOWN);
    }

    /// <summary>
    /// Sums the scaled prices of the next longPresslvUp1 levels; at level 5 with 10 that is
    /// buyCostList[5] through [14]. Entries past the array end are skipped, so near the cap it
    /// covers fewer levels.
    /// </summary>
    public decimal GetBuyCostListPlus1(int id)
    {
        decimal ret = new decimal(0);
        for(int i = 0; i < longPresslvUp1; i++)
        {
            if (charaInfo[id].buyCostList.Length > charaInfo[id].charaLv+i)
            {
                ret += charaInfo[id].buyCostList[charaInfo[id].charaLv + i] * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CHARA_COST_DOWN);
            }
        }
        return ret;
    }

    /// <summary>
    /// Same sum as GetBuyCostListPlus1 over longPresslvUp2 levels.
    /// </summary>
    public decimal GetBuyCostListPlus2(int id)
    {
        decimal ret = new decimal(0);
        for (int i = 0; i < longPresslvUp2; i++)
        {
            if (charaInfo[id].buyCostList.Length > charaInfo[id].charaLv+i)
            {
                ret += charaInfo[id].buyCostList[charaInfo[id].charaLv + i] * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CHARA_COST_DOWN);
            }
        }
        return ret;
    }

    public int GetLongPresslvUp1()
    {
        return longPresslvUp1;
    }

    public int GetLongPresslvUp2()
    {
        return longPresslvUp2;
    }

    /// <summary>
    /// Counts obtained characters, leader included, whether alive or not.
    /// </summary>
    public int GetIsGetNum()
    {
        int num = 0;
        for (int i = 0; i < charaInfo.Length; i++)
        {
            if (charaInfo[i].isGet == true)
            {
                num++;
            }
        }
        return num;
    }

    public void SetIsGetNum(int id)
    {
        charaInfo[id].isGet = true;
    }


    /// <summary>
    /// Counts characters that are both recruited and alive.
    /// </summary>
    public int GetNowCharaNum()
    {
        int num = 0;
        for (int i = 0; i < charaInfo.Length; i++)
        {
            if (GetCharaLv(i) > 0 && !GetIsDie(i))
            {
                num++;
            }
        }
        return num;
    }

    public void SetDeathFlag(int id, bool setState)
    {
        charaInfo[id].deathFlag = setState;
    }

    public bool GetDeathFlag(int id)
    {
        return charaInfo[id].deathFlag;
    }

    public string GetCharaDetailText(int id)
    {
        return charaInfo[id].DetailCharaText;
    }
    public Sprite GetCharaIconSprite(int id)
    {
        if (charaInfo[id].costumeChange)
        {
            return charaIconChangeSprite[id];
        }
        else
        {
            return charaIconSprite[id];
        }
    }

    public Sprite GetWeaponIconSprite(int id)
    {
        if (charaInfo[id].costumeChange)
        {
            return charaInfo[id].weaponChangeSprite;
        }
        else
        {
            return charaInfo[id].weaponSprite;
        }
    }
    /// <summary>
    /// キャラの詳細を出す
    /// </summary>
    public void CreateCharaDetail(int id)
    {
        // Id 0 opens the leader window, any other id the companion window for that id; SetParent
        // with false keeps the prefab's own local layout under the Canvas.
        if (id == 0)
        {
            var readerDetail = Instantiate(readerDetailPrefab);
            readerDetail.transform.SetParent(GameObject.Find("Canvas").transform, false);
            readerDetail.GetComponent<ReaderDetailWindow>().Init();
        }
        else
        {
            var nakamaDetail = Instantiate(nakamaDetailPrefab);
            nakamaDetail.transform.SetParent(GameObject.Find("Canvas").transform, false);
            nakamaDetail.GetComponent<CharaDetailWindow>().Init(id);
        }
    }

    /// <summary>
    /// Opens character 1's detail window under the CreatePoint object.
    /// </summary>
    public void TutorialTap()
    {
        var nakamaDetail = Instantiate(nakamaDetailPrefab);
        nakamaDetail.transform.SetParent(GameObject.Find("CreatePoint").transform, false);
        nakamaDetail.GetComponent<CharaDetailWindow>().Init(1);
    }

    public SkillManager.SKILL_TYPE GetSkillType1(int id)
    {
        return charaInfo[id].skill1;
    }
    public SkillManager.SKILL_TYPE GetSkillType2(int id)
    {
        return charaInfo[id].skill2;
    }
    public SkillManager.SKILL_TYPE GetSkillType3(int id)
    {
        return charaInfo[id].skill3;
    }

    public void CreateDeathFlagBattleLog(int id)
    {
        int index = Random.Range(0, charaInfo[id].deathFlagSeriph.Length);
        ScriptManager.logManagerScript.CreateInformation(charaInfo[id].deathFlagSeriph[index]
        , LogManager.LOG_COLOR.NORMAL);
    }

    /// <summary>
    /// Each hit raises the count and logs; once it exceeds the SUIT_NUM rate the injury countdown
    /// starts and the count returns to 0. With a rate of 3 the fourth hit starts it.
    /// </summary>
    public void AddSuitCount(int id)
    {
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.SUIT_DAMAGE);
        charaInfo[id].suitCount++;
        ScriptManager.logManagerScript.CreateInformation(
           charaInfo[id].charaName +
           "のスーツ耐久度が減った"
       , LogManager.LOG_COLOR.GREEN);
        if (charaInfo[id].suitCount > ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SUIT_NUM))
        {
            SetDeathFlag(id, true);
            charaInfo[id].suitCount = 0;
        }
    }
    private void ResetSuit()
    {
        ScriptManager.logManagerScript.CreateInformation("スーツの耐久度がリセットされました"
              , LogManager.LOG_COLOR.GREEN);
        for (int i = 0; i < GetCharaMax(); i++)
        {
            charaInfo[i].suitCount = 0;
        }
    }

    /// <summary>
    /// Sets the leader to level 1 and each companion to 1 if bought or 0 if not; companions also
    /// get their death state and attack timer cleared. Weapon levels, obtained and costume flags
    /// are kept.
    /// </summary>
    public void TenseiReset()
    {
        for (int i = 0; i < charaInfo.Length; i++)
        {
            if (i == 0)
            {
                charaInfo[i].charaLv = 1;
            }
            else
            {
                if (charaInfo[i].isBuy)
                {
                    charaInfo[i].charaLv = 1;
                }
                else
                {
                    charaInfo[i].charaLv = 0;
                }

                ResetDeathFlag(i);
                attackCount[i] = 0;
            }
        }

        ResetSuit();
    }

    /// <summary>
    /// Needs a "Chara" plus index object in the scene to revive; otherwise GetComponent is called
    /// on null.
    /// </summary>
    public void ResetDeathFlag(int index)
    {
        charaInfo[index].deathCount = 0;
        charaInfo[index].deathFlag = false;
        charaInfo[index].isDie = false;
        GameObject.Find("Chara" + index).GetComponent<CharaMove>().SetRevival();
    }


    /// <summary>
    /// Level 1 strength is baseStr; each next level is ceil(previous × powerList[k] + previous ×
    /// rateB). Base 10 with rateA 1.01 and rateB 0.1 gives ceil(10.201 + 1) = 12 for level 2. Needs
    /// powerList from Awake.
    /// </summary>
    void SetStrList()
    {
        for (int i = 0; i < charaInfo.Length; i++)
        {
            for (int k = 0; k < charaInfo[i].strList.Length; k++)
            {
                decimal next;
                if (k == 0)
                {
                    next = (decimal)charaInfo[i].baseStr;
                }
                else
                {
                    next = System.Math.Ceiling(
                (powerList[k] * charaInfo[i].strList[k - 1])
                + (charaInfo[i].strList[k - 1] * (decimal)ScriptManager.gameManagerScript.GetStrRateB())
                    );
                }
               
                charaInfo[i].strList[k] = next;
            }
        }
    }

    /// <summary>
    /// Same recurrence as SetStrList using costList and rateB for cost, starting from baseBuyCost.
    /// </summary>
    void SetBuyCostList()
    {
        for (int i = 0; i < charaInfo.Length; i++)
        {
            for (int k = 0; k < charaInfo[i].buyCostList.Length; k++)
            {
                decimal next;
                if (k == 0)
                {
                    next = (decimal)charaInfo[i].baseBuyCost;
                }
                else
                {
                    next = System.Math.Ceiling(
                        (costList[k] * charaInfo[i].buyCostList[k - 1])
                        + (charaInfo[i].buyCostList[k - 1] * (decimal)ScriptManager.gameManagerScript.GetBuyCostRateB())
                        );
                }
                charaInfo[i].buyCostList[k] = next;
            }
        }
    }

    /// <summary>
    /// Multiplies baseNum once per pass while pow is above 0, so pow ≤ 0 returns 1 and a fractional
    /// pow such as 2.5 makes three passes.
    /// </summary>
    private decimal PowerDecimal(decimal baseNum, decimal pow)
    {
        decimal ans = 1;
        for (; pow > 0; pow--)
        {
            ans *= baseNum;
        }
        return ans;
    }

    /// <summary>
    /// Uses the same key as Save, so the bought flag is stored before the next full save.
    /// </summary>
    void DiscretenessCharaSave(int index)
    {
        PlayerPrefs.SetString("CharaIsBuy" + index, charaInfo[index].isBuy.ToString());
    }
    void DiscretenessCostumeSave(int index)
    {
        PlayerPrefs.SetString("isBuyCostume" + index, charaInfo[index].isBuyCostume.ToString());
        PlayerPrefs.SetString("costumeChange" + index, charaInfo[index].costumeChange.ToString());
    }

    /// <summary>
    /// Bools are stored with ToString and read back in Load with bool.Parse; the record is stored
    /// as a decimal string to keep its full value.
    /// </summary>
    public void Save()
    {
        for (int i = 0; i < charaInfo.Length; i++)
        {
            PlayerPrefs.SetInt("charaLv" + i, charaInfo[i].charaLv);
            PlayerPrefs.SetString("isDie" + i, charaInfo[i].isDie.ToString());
            PlayerPrefs.SetString("charaIsGet" + i, charaInfo[i].isGet.ToString());
            PlayerPrefs.SetInt("suitCount" + i, charaInfo[i].suitCount);
            PlayerPrefs.SetInt("weaponLv" + i, charaInfo[i].weaponLv);

            PlayerPrefs.SetString("deathFlag" + i, charaInfo[i].deathFlag.ToString());
            PlayerPrefs.SetFloat("deathCount" + i, charaInfo[i].deathCount);

            PlayerPrefs.SetString("CharaIsBuy" + i, charaInfo[i].isBuy.ToString());
            PlayerPrefs.SetString("isBuyCostume" + i, charaInfo[i].isBuyCostume.ToString());
            PlayerPrefs.SetString("costumeChange" + i, charaInfo[i].costumeChange.ToString());
        }

        PlayerPrefs.SetString("nowTapDamageRecord", nowTapDamageRecord.ToString());

        for (int i = 0; i < isCreateDeathSkillLog.Length; i++)
        {
            PlayerPrefs.SetString("isCreateDeathSkillLog" + i.ToString(), isCreateDeathSkillLog[i].ToString());
        }

    }

    /// <summary>
    /// Reads the strength tables back under keys like "3charaInfoStrList12" when the first key
    /// exists, otherwise computes them with SetStrList.
    /// </summary>
    public void Load()
    {
        if (PlayerPrefs.HasKey("0charaInfoStrList0"))
        {
            for (int i = 0; i < charaInfo.Length; i++)
            {
                    for (int k = 0; k < charaInfo[i].strList.Length; k++)
                    {
                    charaInfo[i].strList[k] = decimal.Parse(PlayerPrefs.GetString(i + "charaInfoStrList" + k));
                    }
            }
        }
        else
        {
            SetStrList();
        }


        // The presence of charaLv0 is taken to mean every other key in this block exists, since
        // Save writes them all in one pass.
        if (PlayerPrefs.HasKey("charaLv0"))
        {
            for (int i = 0; i < charaInfo.Length; i++)
            {
                charaInfo[i].charaLv = PlayerPrefs.GetInt("charaLv" + i);
                charaInfo[i].isDie = bool.Parse(PlayerPrefs.GetString("isDie" + i));
                charaInfo[i].isGet = bool.Parse(PlayerPrefs.GetString("charaIsGet" + i));
                charaInfo[i].suitCount = PlayerPrefs.GetInt("suitCount" + i);
                charaInfo[i].weaponLv = PlayerPrefs.GetInt("weaponLv" + i);
                charaInfo[i].deathFlag = bool.Parse(PlayerPrefs.GetString("deathFlag" + i));
                charaInfo[i].deathCount = PlayerPrefs.GetFloat("deathCount" + i);
                charaInfo[i].isBuy = bool.Parse(PlayerPrefs.GetString("CharaIsBuy" + i));
                charaInfo[i].isBuyCostume = bool.Parse(PlayerPrefs.GetString("isBuyCostume" + i));
                charaInfo[i].costumeChange = bool.Parse(PlayerPrefs.GetString("costumeChange" + i));

            }
            nowTapDamageRecord = decimal.Parse(PlayerPrefs.GetString("nowTapDamageRecord"));

            for (int i = 0; i < isCreateDeathSkillLog.Length; i++)
            {
                isCreateDeathSkillLog[i] = bool.Parse(PlayerPrefs.GetString("isCreateDeathSkillLog" + i.ToString()));
            }
        }
    }

    /// <summary>
    /// Loads the cost tables under keys like "0charaInfoBuyCostList0" when saved, otherwise builds
    /// them; later calls return at once.
    /// </summary>
    public void SetCharaCostList()
    {
        if(isCostList)
        {
            return;
        }
        if (PlayerPrefs.HasKey("0charaInfoBuyCostList0"))
        {
            for (int i = 0; i < charaInfo.Length; i++)
            {
                for (int k = 0; k < charaInfo[i].buyCostList.Length; k++)
                {
                    charaInfo[i].buyCostList[k] = decimal.Parse(PlayerPrefs.GetString(i + "charaInfoBuyCostList" + k));
                }
            }
        }
        else
        {
            SetBuyCostList();
        }
        isCostList = true;
    }
}
