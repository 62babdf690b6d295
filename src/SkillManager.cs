/*
 * Holds two Inspector-configured skill tables, nakama entries found by SKILL_TYPE and reader
 * entries addressed by array index, and answers level, rate, cost, unlock and display-text queries
 * from them. A skill's current level indexes both its skillRate and its buyCostList, so each cost
 * list is one shorter than its rate list, and a skill whose level equals the cost-list length is
 * at its maximum. Awake fills powerList, which SetBuyCostList needs when Load finds no saved cost
 * lists, so Awake must run before Load. Save and Load keep levels and unlock flags in PlayerPrefs
 * under keys built from each entry's array position.
 */
using System;
using UnityEngine;

public class SkillManager : MonoBehaviour 
{
    [System.Serializable]
    public class SkillInfo
    {
        /// <summary>
        /// Level 0 means not acquired, which GetAcquisitionNum relies on; the value doubles as the
        /// index into skillRate and buyCostList.
        /// </summary>
        public int skillLv;//現在のスキルレ
        public string skillName;//スキル名
        public SKILL_TYPE skillType;//スキルタイプ
        public SKILL_CATEGORY skillCategory;//スキルカテゴリ
        /// <summary>
        /// Becomes buyCostList[0] when SetBuyCostList computes the list; later entries grow from
        /// it.
        /// </summary>
        public double baseCost;
        /// <summary>
        /// Replaced wholesale in Load, either parsed from PlayerPrefs or computed, so Inspector
        /// values here do not survive Load; its Length is what the LvMax getters return.
        /// </summary>
        public decimal[] buyCostList;    //スキルの購入額リスト
        /// <summary>
        /// Index 0 is the level-0 value; most info texts show the change from index 0 to the
        /// current level.
        /// </summary>
        public float[] skillRate;//倍率リスト
        public string infoText1;//情報テキスト前のやつ
        public string infoText2;//情報テキスト後のやつ        
        public int limitCharaId;//リミット解除最大値を所持しているキャラクター
        public int limitCharaLv;//リミット解除最大値
        /// <summary>
        /// Set to true when the first level is added, and restored by Load.
        /// </summary>
        public bool isUnLock;//スキルが解放されたか
        public Sprite skillIconSprite;//スキルの画像
    }

    //変更したらScore3.csも忘れずに変更します！！！
    public enum SKILL_TYPE
    {
        /// <summary>
        /// Entries are matched to skillType by equality, and the underlying integers follow
        /// declaration order, so inserting a member renumbers every later one.
        /// </summary>
        SPECIAL_ATTACK_POWER_UP1,
        SPECIAL_ATTACK_POWER_UP2,
        SPECIAL_ATTACK_POWER_UP3,
        SPECIAL_ATTACK_POWER_UP4,
        SPECIAL_ATTACK_POWER_UP5,


        SPECIAL_ATTACK_TIME_DOWN1,
        SPECIAL_ATTACK_TIME_DOWN2,
        SPECIAL_ATTACK_TIME_DOWN3,
        SPECIAL_ATTACK_TIME_DOWN4,
        SPECIAL_ATTACK_TIME_DOWN5,
        SPECIAL_ATTACK_TIME_UP1,
        SPECIAL_ATTACK_TIME_UP2,
        SPECIAL_ATTACK_TIME_UP3,
        SPECIAL_ATTACK_TIME_UP4,
        TAP_DAMAGE_UP,
        CRITICAL_PERCENTAGE_UP,
        CRITICAL_POWER_UP,

        CHARA_COST_DOWN,
        CHARA_ATTACK_SPEED_UP,
        CHARA_DEAD_RATE,
        ENEMY_HP_DOWN,
        NORMAL_ENEMY_POINT_UP,

        NORMAL_ENEMY_NUM_DOWN,
        NORMAL_ENEMY_MONEY_UP,
        BOSS_POINT_UP,
        BOSS_TIME_LIMIT_UP,
        BOSS_MONEY_UP,

        TENSEI_DIAMOND_UP,
        ADD_DIAMOND_UP,
        ADD_MONEY_UP,
        ADD_NUM_UP,
        ADD_MONEY_TIME_UP,
        NONE,
        SUIT_NUM,
        STR_RATE_UP,
        CRITICAL_POWER_DOWN,
    }

    public enum SKILL_CATEGORY
    {
        /// <summary>
        /// GetCategoryIndex returns the integer value of these members, so their order is visible
        /// to callers.
        /// </summary>
        ATTACK,
        SPECIAL,
        TIME,
        DIA,
        MONEY,
        HELP,
    }

    /// <summary>
    /// Nakama entries are looked up by skillType, but Save and Load key them by array position, so
    /// reordering this array attaches saved levels to different skills.
    /// </summary>
    [SerializeField]
    public SkillInfo[] nakamaSkillInfo;
    /// <summary>
    /// Reader entries are addressed by index directly; GetReaderInfoText hardcodes indices 0 to 4.
    /// </summary>
    [SerializeField]
    public SkillInfo[] readerSkillInfo;

    /// <summary>
    /// Parallel to readerSkillInfo by index, and separate from each entry's skillIconSprite.
    /// </summary>
    [SerializeField]
    public Sprite[] readerSkillIconSprite;

    /// <summary>
    /// Entry k holds RateA raised to k+1 for k of 1 or more, e.g. RateA 1.1 gives powerList[1] =
    /// 1.21 and powerList[2] = 1.331.
    /// </summary>
    decimal[] powerList = new decimal[1000];
    // Use this for initialization
    void Awake()
    {
        //各Lvの掛け率を計算しリストにしておく
        for (int k = 0; k < 1000; k++)
        {
            // Entry 0 is never read by SetBuyCostList, which uses baseCost for the first cost.
            if (k == 0)
            {
                powerList[0] = 0;
            }
            else
            {
                // ScriptManager.gameManagerScript must already be assigned when this Awake runs.
                powerList[k] = PowerDecimal((decimal)ScriptManager.gameManagerScript.GetSkillBuyCostRateA(), k + 1);

            }
        }
    }
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    // ゲットスキル
    // 現在獲得しているスキルの個数を取得
    public int GetAcquisitionNum()
    {
        int num = 0;
        // Only nakama entries are counted; reader levels do not contribute.
        for (int i = 0; i < nakamaSkillInfo.Length; i++)
        {
            if (nakamaSkillInfo[i].skillLv > 0)
            {
                num++;
            }
        }
        return num;
    }

    // 意思スキルの数を取得
    public int GetReaderSkillMax()
    {
        return readerSkillInfo.Length;
    }

    //スキルの名前を取得
    public string GetReaderSkillName(int index)
    {
        return readerSkillInfo[index].skillName;
    }

    //スキルの名前を取得
    public string GetNakamaSkillName(SkillManager.SKILL_TYPE skillType)
    {
        // SearchNakamaSkillId returns -1 for an unlisted type, so this and every getter like it
        // throws IndexOutOfRangeException in that case.
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillName;
    }
    //スキルのカテゴリインデックスを取得
    public int GetCategoryIndex(SkillManager.SKILL_TYPE skillType)
    {
        return (int)nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillCategory;
    }

    //スキルのアイコンを取得
    public Sprite GetNakamaSkillIcon(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillIconSprite;
    }
    //スキルレベルを取得
    public int GetReaderSkillLv(int index)
    {
        return readerSkillInfo[index].skillLv;
    }

    //スキルレベルを取得
    public int GetNakamaSkillLv(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillLv;
    }

    //スキルレベルを加算
    public void AddReaderSkillLv(int id)
    {
        // Only the first purchase of a still-locked skill plays the unlock sound; a level-0 skill
        // that is already unlocked plays nothing, and later purchases play the OK sound.
        if (readerSkillInfo[id].skillLv == 0)
        {
            if (!readerSkillInfo[id].isUnLock)
            {
                ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.UNLOCK);
                readerSkillInfo[id].isUnLock = true;
            }

        }
        else
        {
            ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);

        }
        // No check against GetReaderLvMax here; callers must stop at the maximum or later cost
        // lookups go out of range.
        readerSkillInfo[id].skillLv++;


    }
    //スキルレベルを加算
    public void AddNakamaSkillLv(SkillManager.SKILL_TYPE skillType)
    {
        // Unlocks on the first level, then raises the level and plays the OK sound for every
        // purchase.
        if (nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillLv == 0)
        {
            nakamaSkillInfo[SearchNakamaSkillId(skillType)].isUnLock = true;
        }
        nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillLv++;
        ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.BUTTON_OK);
        if (skillType == SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)
        {
            // Compares the defeat count with the new level's rate truncated to int; e.g. rate 5.0
            // and a count of 5 call SubEnemyDefeatCount once.
            if (ScriptManager.enemyManagerScript.GetEnemyDefeatCount() == (int)GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN))
            {
                ScriptManager.enemyManagerScript.SubEnemyDefeatCount();
            }
        }
        

    }

    // リミット解除最大値を所持しているキャラクターIDを取得
    public int GetReaderLimitCharaId(int id)
    {
        return readerSkillInfo[id].limitCharaId;
    }
    public int GetNakamaLimitCharaId(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].limitCharaId;
    }
    // リミット解除最大値を取得
    public int GetReaderLimitCharaLv(int id)
    {
        return readerSkillInfo[id].limitCharaLv;
    }
    public int GetNakamaLimitCharaLv(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].limitCharaLv;
    }
    // スキルアイコンを取得
    public Sprite GetReaderSkillIconSprite(int id)
    {
        return readerSkillIconSprite[id];
    }

    //意思の解放状態を取得
    public bool GetReaderIsUnLock(int id)
    {
        return readerSkillInfo[id].isUnLock;
    }
    public bool GetNakamaIsUnLock(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].isUnLock;
    }
    //レベルマックスをゲットする
    public int GetReaderLvMax(int id)
    {
        // At this level skillRate still has an entry but buyCostList does not, so GetReaderCost
        // would throw there.
        return readerSkillInfo[id].buyCostList.Length;
    }
    public int GetNakamaLvMax(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].buyCostList.Length;
    }
    //意思のスキル倍率を取得
    public float GetReaderSkillRate(int id)
    {
        // Rate for the current level, so level 0 reads skillRate[0].
        return readerSkillInfo[id].skillRate[readerSkillInfo[id].skillLv];
    }
    public float GetReaderSkillRate(SkillManager.SKILL_TYPE skillType)
    {
        // An unlisted type yields index -1 and throws.
        return GetReaderSkillRate(SearchReaderSkillId(skillType));
    }
    public float GetNakamaSkillRate(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillRate[nakamaSkillInfo[SearchNakamaSkillId(skillType)].skillLv];

    }

    //意思の購入コストを取得
    public decimal GetReaderCost(int id)
    {
        // Cost looked up at the current level index, e.g. level 2 reads buyCostList[2]; at maximum
        // level this is out of range.
        return readerSkillInfo[id].buyCostList[readerSkillInfo[id].skillLv];
    }
    public decimal GetNakamaCost(SkillManager.SKILL_TYPE skillType)
    {
        return nakamaSkillInfo[SearchNakamaSkillId(skillType)].buyCostList[GetNakamaSkillLv(skillType)];
    }

    // 意思を検索
    int SearchReaderSkillId(SkillManager.SKILL_TYPE skillType)
    {
        // Linear search; the first entry with the type wins, so a duplicate later entry is never
        // reached.
        for (int i = 0; i < readerSkillInfo.Length; i++)
        {
            if (skillType == readerSkillInfo[i].skillType)
            {
                return i;
            }
        }

        return -1;
    }
    int SearchNakamaSkillId(SkillManager.SKILL_TYPE skillType)
    {
        for (int i = 0; i < nakamaSkillInfo.Length; i++)
        {
            if (skillType == nakamaSkillInfo[i].skillType)
            {
                return i;
            }
        }

        return -1;
    }
    public string GetReaderInfoText(int id)
    {
        // Each case joins a nakama time-up rate, infoText1, a number derived from the reader rate,
        // and infoText2; ids beyond 4 return null.
        switch (id)
        {
            case 0:
                // Rate shown as a truncated percentage: 0.257 becomes 25.
                return GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP1) + readerSkillInfo[id].infoText1 + ((int)((GetReaderSkillRate(0)) * 100f)) + readerSkillInfo[id].infoText2;
            case 1:
                // Shows the reduction from 1 as a rounded percentage: rate 0.8 becomes 20.
                return GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP2) + readerSkillInfo[id].infoText1 + Mathf.RoundToInt((1f - (GetReaderSkillRate(1))) * 100f) + readerSkillInfo[id].infoText2;
            case 2:
                // Rate truncated to an integer without percentage scaling.
                return GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP3) + readerSkillInfo[id].infoText1 + ((int)((GetReaderSkillRate(2)))) + readerSkillInfo[id].infoText2;
            case 3:
                // Shows the gain above 1 as a percentage: 1.15 becomes 15.
                return GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP4) + readerSkillInfo[id].infoText1 + Mathf.RoundToInt((GetReaderSkillRate(3) - 1f) * 100f) + readerSkillInfo[id].infoText2;
            case 4:
                // Same form as case 3 but without a leading nakama rate.
                return readerSkillInfo[id].infoText1 + Mathf.RoundToInt((GetReaderSkillRate(4) - 1f) * 100f) + readerSkillInfo[id].infoText2;
            default:
                return null;
        }
    }
    public string GetNakamaInfoText(SkillManager.SKILL_TYPE skillType)
    {
        // Types with no case below, such as the POWER_UP entries, NONE, STR_RATE_UP and
        // CRITICAL_POWER_DOWN, fall out of the switch and end with null.
        for (int i = 0; i < nakamaSkillInfo.Length; i++)
        {
            if (skillType == nakamaSkillInfo[i].skillType)
            {
                switch (skillType)
                {
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN1:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN2:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN3:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN4:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN5:
                        // Base minus current, rounded: base 30 and current 27.6 show 2.
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt(nakamaSkillInfo[i].skillRate[0] - nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP1:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP2:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP3:
                    case SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP4:
                        // Current minus base, rounded, so a larger rate shows a positive gain.
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt(nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - nakamaSkillInfo[i].skillRate[0]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.TAP_DAMAGE_UP:
                        // Current rate as a percentage: 0.35 shows 35.
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt(nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] * 100) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.CRITICAL_PERCENTAGE_UP:
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt(nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - nakamaSkillInfo[i].skillRate[0]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.CRITICAL_POWER_UP:
                        // Gain above 1 as a percentage: 1.5 shows 50.
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt((nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - 1) * 100) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.CHARA_COST_DOWN:
                        // Drop from the base as a percentage: base 1 and current 0.9 show 10.
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt((nakamaSkillInfo[i].skillRate[0] - nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) * 100) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.ADD_MONEY_TIME_UP:
                        {

                            // Gain divided by 60 and rounded: base 0 and current 300 show 5.
                            return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt((nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - nakamaSkillInfo[i].skillRate[0]) / 60f) + nakamaSkillInfo[i].infoText2;
                        }
                    case SkillManager.SKILL_TYPE.CHARA_DEAD_RATE:
                    case SkillManager.SKILL_TYPE.ENEMY_HP_DOWN:
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt((nakamaSkillInfo[i].skillRate[0] - nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) * 100) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.NORMAL_ENEMY_POINT_UP:
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt((nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - nakamaSkillInfo[i].skillRate[0]) * 100) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN:
                        // Current rate rounded, not a difference.
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt(nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.NORMAL_ENEMY_MONEY_UP:
                        // The raw float is concatenated without rounding, so it appears in float's
                        // default string form.
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.BOSS_POINT_UP:
                        return nakamaSkillInfo[i].infoText1 + Mathf.RoundToInt((nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - nakamaSkillInfo[i].skillRate[0]) * 100) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.BOSS_TIME_LIMIT_UP:
                        // Raw float difference, not rounded, unlike the other difference cases.
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv] - nakamaSkillInfo[i].skillRate[0]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.BOSS_MONEY_UP:
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP:
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.ADD_DIAMOND_UP:
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.ADD_MONEY_UP:
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.ADD_NUM_UP:
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                    case SkillManager.SKILL_TYPE.SUIT_NUM:
                        return nakamaSkillInfo[i].infoText1 + (nakamaSkillInfo[i].skillRate[nakamaSkillInfo[i].skillLv]) + nakamaSkillInfo[i].infoText2;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Builds each cost list as cost[0] = baseCost and cost[i] = ceil(powerList[i] * cost[i-1] +
    /// cost[i-1] * RateB); e.g. base 100, powerList[1] 1.21, RateB 0.5 give cost[1] = ceil(121 +
    /// 50) = 171.
    /// </summary>
    void SetBuyCostList()
    {
        for (int j = 0; j < nakamaSkillInfo.Length; j++)
        {
            // An empty skillRate array gives a negative length and throws.
            nakamaSkillInfo[j].buyCostList = new decimal[nakamaSkillInfo[j].skillRate.Length - 1];
            for (int i = 0; i < nakamaSkillInfo[j].skillRate.Length - 1; i++)
            {
                decimal cost = 0;
                if (i == 0)
                {
                    cost = (decimal)nakamaSkillInfo[j].baseCost;

                }
                else
                {
                    cost = Math.Ceiling(powerList[i] * nakamaSkillInfo[j].buyCostList[i - 1] + nakamaSkillInfo[j].buyCostList[i - 1] * (decimal)ScriptManager.gameManagerScript.GetSkillBuyCostRateB());
                }
                nakamaSkillInfo[j].buyCostList[i] = cost;
            }
        }
        // Reader entries use the same formula and the same powerList.
        for (int j = 0; j < readerSkillInfo.Length; j++)
        {
            readerSkillInfo[j].buyCostList = new decimal[readerSkillInfo[j].skillRate.Length - 1];
            for (int i = 0; i < readerSkillInfo[j].skillRate.Length - 1; i++)
            {
                decimal cost = 0;
                if (i == 0)
                {
                    cost = (decimal)readerSkillInfo[j].baseCost;

                }
                else
                {
                    cost = Math.Ceiling(powerList[i] * readerSkillInfo[j].buyCostList[i - 1] + readerSkillInfo[j].buyCostList[i - 1] * (decimal)ScriptManager.gameManagerScript.GetSkillBuyCostRateB());
                }
                readerSkillInfo[j].buyCostList[i] = cost;
            }
        }
    }
    //底をbaseNumで任意の回数pow、掛けた値をかえす
    private decimal PowerDecimal(decimal baseNum, decimal pow)
    {
        decimal num = 1;
        for (decimal i = pow; i > 0; i--)
        {
            num *= baseNum;
        }
        return num;
    }

    //セーブ
    public void Save()
    {
        // Cost lists are not written here; only levels and unlock flags, keyed by array position.
        for (int i = 0; i < nakamaSkillInfo.Length; i++)
        {
            PlayerPrefs.SetInt("nakamaSkillLv" + i, nakamaSkillInfo[i].skillLv);
            // The bool is stored as its ToString text and read back with bool.Parse in Load.
            PlayerPrefs.SetString("nakamaIsUnLock" + i, nakamaSkillInfo[i].isUnLock.ToString());

        }
        for (int i = 0; i < readerSkillInfo.Length; i++)
        {
            PlayerPrefs.SetInt("readerSkillLv" + i, readerSkillInfo[i].skillLv);
            PlayerPrefs.SetString("readerIsUnLock" + i, readerSkillInfo[i].isUnLock.ToString());
        }

    }


    public void Load()
    {
        //スキルの購入額リストを保存していればセットして、していなければ計算してセットする
        if (PlayerPrefs.HasKey("0nakamaSkillBuyCostList0"))
        {
            for (int j = 0; j < nakamaSkillInfo.Length; j++)
            {
                // Sized from skillRate, so the saved list must have at least as many entries as
                // the current rate array implies.
                nakamaSkillInfo[j].buyCostList = new decimal[nakamaSkillInfo[j].skillRate.Length - 1];
                for (int i = 0; i < nakamaSkillInfo[j].buyCostList.Length; i++)
                {
                    nakamaSkillInfo[j].buyCostList[i] = decimal.Parse(PlayerPrefs.GetString(j.ToString() + "nakamaSkillBuyCostList" + i.ToString()));
                }
            }
            for (int j = 0; j < readerSkillInfo.Length; j++)
            {
                readerSkillInfo[j].buyCostList = new decimal[readerSkillInfo[j].skillRate.Length - 1];
                for (int i = 0; i < readerSkillInfo[j].buyCostList.Length; i++)
                {
                    readerSkillInfo[j].buyCostList[i] = decimal.Parse(PlayerPrefs.GetString(j.ToString() + "readerSkillBuyCostList" + i.ToString()));
                }
            }
        }
        else
        {
            // Needs powerList, so this path depends on Awake having run.
            SetBuyCostList();
        }
        // Levels are restored only if the key for index 0 exists; a missing later index reads as
        // level 0.
        if (PlayerPrefs.HasKey("nakamaSkillLv0"))
        {
            for (int i = 0; i < nakamaSkillInfo.Length; i++)
            {
                nakamaSkillInfo[i].skillLv = PlayerPrefs.GetInt("nakamaSkillLv" + i);
                // When no unlock key is saved, the current Inspector value is kept as the default.
                nakamaSkillInfo[i].isUnLock = bool.Parse(PlayerPrefs.GetString("nakamaIsUnLock" + i, nakamaSkillInfo[i].isUnLock.ToString()));
            }
        }
        // Reader levels are checked separately, so one table can load while the other keeps
        // Inspector values.
        if (PlayerPrefs.HasKey("readerSkillLv0"))
        {
            for (int i = 0; i < readerSkillInfo.Length; i++)
            {
                readerSkillInfo[i].skillLv = PlayerPrefs.GetInt("readerSkillLv" + i);
                readerSkillInfo[i].isUnLock = bool.Parse(PlayerPrefs.GetString("readerIsUnLock" + i, readerSkillInfo[i].isUnLock.ToString()));
            }
        }
    }
}
