/*
 * Runs five leader special attacks. TapButton starts a timed executor for an attack, shows its
 * effect and cut-in, and posts a log line. Update reads each executor's elapsed time every frame
 * to drive the buttons, gauges, sliders, countdown text and current rate. For slots 0 to 3, the
 * executor's time is an active phase of moveTime[i] seconds followed by a cooldown of coolTime[i]
 * seconds, both fixed at tap time. Slot 4 deals one immediate hit and then runs only a cooldown.
 * The isCreateLog flags are cleared on tap and set again once Update has posted the matching end
 * or ready message. Save and Load keep this state in PlayerPrefs, and Load also hands this
 * GameObject to every executor and refreshes the unlock flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpecialAttackManager : MonoBehaviour
{
    /// <summary>
    /// Per-attack record. The array is indexed by the SPECIAL_ATTACK_TYPE value, as are the
    /// executor and UI arrays below.
    /// </summary>
    [Serializable]
    public class SpecialAttackInfo
    {
        public int lv;                          //奥義Lv
        public SPECIAL_ATTACK_TYPE specialAttackType;

        public int limitLv;                     //開放レベル
        /// <summary>
        /// Written only by Update. It is true during an attack's active phase and false otherwise,
        /// and it decides whether nowRate takes the skill rate.
        /// </summary>
        public bool isActive;                   //攻撃中か

        /// <summary>
        /// Recomputed by CheckSpecialAttack from character 0's level against limitLv, so it can
        /// turn false again. Save and Load persist it.
        /// </summary>
        public bool isUnLock;                   //解放

        /// <summary>
        /// While the attack is active, this holds the leader skill rate for the slot. While idle,
        /// Update sets it to 0 for slots 0 and 2 and to 1 for slots 1 and 3.
        /// </summary>
        public float nowRate;                   //現在の倍率
    }

    public SpecialAttackInfo[] specialAttackInfo;
    /// <summary>
    /// One timer per attack, indexed like SPECIAL_ATTACK_TYPE. Its IsFinish, GetElapseSec and
    /// GetTime results drive all of the UI state in Update.
    /// </summary>
    public AttackExecManager[] attackExecManagerScript;

    public Image[] button;                  //ボタン
    public Image[] buttonGray;              //ボタングレー

    public Image[] gageBg;                  //ゲージ
    public Image[] gage;                    //ゲージ


    public Slider[] slider;                 //スライダー
    public Text[] timeText;                 //時間文
    public Image[] timeTextBg;              //時間背景
    /// <summary>
    /// Index 1 is shown while an attack is active or ready. Index 0 is shown while slots 0 to 3
    /// cool down or while slot 4 counts down.
    /// </summary>
    public Sprite[] gageSprite;

    /// <summary>
    /// Incremented once for each tap that TapButton accepts, read through GetSpecialAttackNum, and
    /// saved.
    /// </summary>
    private int specialAttackNum;               //スペシャル攻撃した合計回数

    /// <summary>
    /// Largest single JET_STREAM_ATTACK hit. TapButton raises it only when a new hit exceeds it.
    /// </summary>
    private decimal nowSpecialDamageRecord;     //今のスペシャルで与えたダメージ

    /// <summary>
    /// One flag per slot 0 to 3. It is false after a tap until Update posts the effect-ended
    /// message from attackEffectOffText. Starting at true means nothing is posted before the first
    /// tap.
    /// </summary>
    private bool[] isCreateLog1 = { true, true, true, true };
    /// <summary>
    /// One flag per slot 0 to 4. It is false after a tap until Update sees the executor finished
    /// and posts the ready message from attackOnText.
    /// </summary>
    private bool[] isCreateLog2 = { true, true, true, true, true };

    public string[] attackEffectOffText;       //効果終了テキスト
    public string[] attackOnText;              //発動テキスト

    public GameObject cutInPrefab;

    //SpecialAttack時間
    private float[] coolTime = new float[4];
    /// <summary>
    /// Both are filled in TapButton from skill rates: moveTime is the active span and coolTime is
    /// the cooldown that follows it, in executor seconds. Slot 4 uses neither.
    /// </summary>
    private float[] moveTime = new float[4];

    public enum SPECIAL_ATTACK_TYPE
    {
        STR_UP,     //攻撃力+
        SPEED_UP,   //攻撃速度+
        CRITICAL,   //クリティカル
        MONEY_UP,   //ストーンup  
        JET_STREAM_ATTACK,  //強力な一撃

        /// <summary>
        /// Marks the count of attack types and follows the five real attacks.
        /// </summary>
        MAX,    //MAX
    }

    void Start()
    {
    }

    void Exec()
    {
    }

    public void ExecFromLoad()
    {
    }

    /// <summary>
    /// Formats a remaining time as two-digit minutes and seconds, and drops the minutes when there
    /// is less than one. For example, 125.7 gives min 2 and sec 5, shown as "02m05s", while 45.3
    /// gives "45s". Fractions are truncated, not rounded.
    /// </summary>
    public void SetTimeText(int index, double time)
    {
        int min = (int)time / 60;//分

        int sec = (int)(time - min * 60);//秒

        if (min > 0)
        {
            timeText[index].text = min.ToString().PadLeft(2, '0') + "m" + sec.ToString().PadLeft(2, '0') + "s";
        }
        else
        {
            timeText[index].text = sec.ToString().PadLeft(2, '0') + "s";
        }

    }

    // Update is called once per frame
    void Update()
    {
        //リーダースキルLvが0ならボタン非アクティブ
		for(int i = 0;i < attackExecManagerScript.Length - 1;++i){
			//足りないレベルなら
			if (ScriptManager.skillManagerScript.GetReaderSkillLv(i) == 0)
			{
				// A leader skill level of 0 hides every element of the slot and forces it
				// inactive. The loop covers every executor except the last; index 4 has its own
				// block further down.
				button[i].enabled = false;
				buttonGray[i].enabled = false;
				timeText[i].enabled = false;
                specialAttackInfo[i].isActive = false;
                gageBg[i].enabled = false;
                gage[i].enabled = false;
                timeTextBg[i].enabled = false;
                timeText[i].enabled = false;
            }
            else
            {
                // A slot with a level always shows its gauge and button. The branches below decide
                // the gray overlay, slider, sprite and text.
                gageBg[i].enabled = true;
                gage[i].enabled = true;
                button[i].enabled = true;

                //	クールタイム中なら
                if (!attackExecManagerScript[i].IsFinish())
                {
                    timeTextBg[i].enabled = true;
                    timeText[i].enabled = true;
                    //発動時間　ここから

                    //時間減った
                    if (attackExecManagerScript[i].GetElapseSec() <= moveTime[i])
                    {
                        // Active phase: elapsed seconds are at most moveTime[i]. An unfinished
                        // executor covers both this phase and the cooldown.
                        specialAttackInfo[i].isActive = true;

                        // The denominator T - (T - moveTime) reduces to moveTime[i], so the slider
                        // drains from 1 to 0 across the active phase. With moveTime 10 and 4
                        // seconds elapsed, the slider reads 0.6 and the text shows 6s.
                        slider[i].value = 1 - (float)(attackExecManagerScript[i].GetElapseSec() / (attackExecManagerScript[i].GetTime() - (attackExecManagerScript[i].GetTime() - moveTime[i])));
                        SetTimeText(i, moveTime[i] - attackExecManagerScript[i].GetElapseSec());
                        buttonGray[i].enabled = true;
                        gage[i].sprite = gageSprite[1];


                    }
                    //CT生成
                    else
                    {
                        // Cooldown phase. On its first frame this posts the effect-ended message
                        // once and, for MONEY_UP, sends StopEffect to the effectManager object.
                        if (!isCreateLog1[i])
                        {
                            ScriptManager.logManagerScript.CreateInformation(attackEffectOffText[i], LogManager.LOG_COLOR.RED);
                            isCreateLog1[i] = true;
                            if (i == (int)SPECIAL_ATTACK_TYPE.MONEY_UP)
                            {
                                Debug.Log("おわり");
                                GameObject.Find("effectManager").SendMessage("StopEffect");
                            }
                        }

                        specialAttackInfo[i].isActive = false;


                        // The slider refills over the cooldown. With moveTime 10, coolTime 30 and
                        // 25 seconds elapsed, it reads (25 - 10) / 30 = 0.5 and the text shows 15s
                        // left.
                        slider[i].value = (attackExecManagerScript[i].GetElapseSec() - moveTime[i]) / coolTime[i];
                        SetTimeText(i, coolTime[i] - (attackExecManagerScript[i].GetElapseSec() - moveTime[i]));
                        buttonGray[i].enabled = false;
                        gage[i].sprite = gageSprite[0];
                    }






                    timeText[i].enabled = true;
                    //発動時間　ここまで

                }
                else
                {
                    //スペシャル終了
                    if (!isCreateLog1[i])
                    {
                        // The executor has finished. If the cooldown branch never ran, the end
                        // message is still posted here once. The ready message from attackOnText
                        // then follows once, because TapButton cleared its flag.
                        ScriptManager.logManagerScript.CreateInformation(attackEffectOffText[i], LogManager.LOG_COLOR.RED);
                        isCreateLog1[i] = true;
                        if (i == (int)SPECIAL_ATTACK_TYPE.MONEY_UP)
                        {
                            Debug.Log("おわり");
                            GameObject.Find("effectManager").SendMessage("StopEffect");
                        }
                    }
                    //発動EffectOn
                    if (!isCreateLog2[i])
                    {
                        ScriptManager.logManagerScript.CreateInformation(attackOnText[i], LogManager.LOG_COLOR.BLUE);
                        isCreateLog2[i] = true;

                    }

                    // Ready state: gray overlay on, slider full, gauge sprite 1 and no countdown.
                    buttonGray[i].enabled = true;

                    specialAttackInfo[i].isActive = false;
                    timeText[i].enabled = false;
                    slider[i].value = 1;
                    timeTextBg[i].enabled = false;
                    timeText[i].enabled = false;
                    gage[i].sprite = gageSprite[1];
                }

            }

            //使用中なら現在レート情報更新
            if (specialAttackInfo[i].isActive)
            {
                // nowRate is refreshed every frame, even for slots hidden by a zero skill level,
                // where isActive was just forced to false.
                specialAttackInfo[i].nowRate = ScriptManager.skillManagerScript.GetReaderSkillRate(i);
            }
            else
            {
                //最初と3つ目はデフォルト値0
                if (i == 0 || i == 2)
                {
                    specialAttackInfo[i].nowRate = 0;
                }
                else
                {
                    specialAttackInfo[i].nowRate = 1;
                }
            }
        }

        // Slot 4 has no active phase, because its executor time is pure cooldown. This block
        // therefore shows only a countdown or the ready state, and uses only its isCreateLog2
        // flag.
        if (ScriptManager.skillManagerScript.GetReaderSkillLv(4) == 0)
        {
            gageBg[4].enabled = false;
            gage[4].enabled = false;
            button[4].enabled = false;
            buttonGray[4].enabled = false;
            timeText[4].enabled = false;
            timeTextBg[4].enabled = false;
            timeText[4].enabled = false;
        }
        else
        {
            gageBg[4].enabled = true;
            gage[4].enabled = true;
            button[4].enabled = true;
            if (!attackExecManagerScript[4].IsFinish())
            {
                // During the countdown the gray overlay is off, the reverse of slots 0 to 3 during
                // their active phase.
                buttonGray[4].enabled = false;
                timeText[4].enabled = true;
                timeTextBg[4].enabled = true;
                timeText[4].enabled = true;
                // This reduces to elapsed / T, so the slider fills from 0 to 1. With T 60 and 15
                // seconds elapsed, it reads 0.25 and the text shows 45s.
                slider[4].value = 1 - (float)(attackExecManagerScript[4].GetTime() - attackExecManagerScript[4].GetElapseSec()) / (float)attackExecManagerScript[4].GetTime();
                SetTimeText(4, attackExecManagerScript[4].GetTime() - attackExecManagerScript[4].GetElapseSec());
                gage[4].sprite = gageSprite[0];
            }
            else
            {
                // The ready message is posted once after a tap, when the countdown ends.
                if (!isCreateLog2[4])
                {
                    ScriptManager.logManagerScript.CreateInformation(attackOnText[4], LogManager.LOG_COLOR.BLUE);
                    isCreateLog2[4] = true;

                }


                buttonGray[4].enabled = true;

                specialAttackInfo[4].isActive = false;
                timeText[4].enabled = false;
                timeTextBg[4].enabled = false;
                timeText[4].enabled = false;
                slider[4].value = 1;
                gage[4].sprite = gageSprite[1];
            }
        }
    }

    //押した(得意文字列でボタン判断)
    public void TapButton(string tapType)
    {
        // The button's string must be an exact SPECIAL_ATTACK_TYPE member name, since Enum.Parse
        // throws on any other text. The parsed value indexes the executor and UI arrays.
        SPECIAL_ATTACK_TYPE attackType = (SPECIAL_ATTACK_TYPE)Enum.Parse(typeof(SPECIAL_ATTACK_TYPE), tapType);
        //押したのがアクティブ中なら
        if (!attackExecManagerScript[(int)attackType].IsFinish())
        {
            // Taps are ignored until the executor finishes. For slots 0 to 3, that span covers
            // both the active phase and the cooldown.
            return;
        }

        // Counts only taps that pass the busy check above.
        specialAttackNum++;
        if (specialAttackNum >= int.MaxValue)
        {
            specialAttackNum = int.MaxValue;
        }

        // Clearing this flag makes Update post the ready message once the executor next finishes.
        isCreateLog2[(int)attackType] = false;

        switch (attackType)
        {
            case SPECIAL_ATTACK_TYPE.STR_UP:

                // The executor runs for the active span plus the cooldown. The same two rates are
                // stored in moveTime[0] and coolTime[0] below so Update can tell the phases apart.
                // The other three timed cases follow this pattern with their own skill types and
                // index.
                attackExecManagerScript[(int)attackType].StartExec(0, ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP1) + ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN1));
                ScriptManager.logManagerScript.CreateInformation("チーム士気高揚を発動しました", LogManager.LOG_COLOR.BLUE);
                // Arms the effect-ended message for when the active phase ends.
                isCreateLog1[(int)attackType] = false;

                //--------------Effect

                effectManager managerScript = GameObject.Find("effectManager").GetComponent<effectManager>();
                managerScript.CreateEffect(effectManager.EFFECTLIST.SKILL01, Vector3.zero, Vector3.zero);

                // The cut-in is parented to the Canvas object without keeping its world position,
                // and Init receives the slot index.
                GameObject cutIn1 = Instantiate(cutInPrefab);
                cutIn1.transform.SetParent(GameObject.Find("Canvas").transform, false);
                cutIn1.GetComponent<CutInMove>().Init(0);

                coolTime[0] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN1);
                moveTime[0] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP1);

                break;

            case SPECIAL_ATTACK_TYPE.SPEED_UP:
                attackExecManagerScript[(int)attackType].StartExec(0, ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP2) + ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN2));
                ScriptManager.logManagerScript.CreateInformation("暴走を発動しました", LogManager.LOG_COLOR.BLUE);
                isCreateLog1[(int)attackType] = false;


                //--------------Effect
                managerScript = GameObject.Find("effectManager").GetComponent<effectManager>();
                managerScript.CreateEffect(effectManager.EFFECTLIST.SKILL02,  Vector3.zero, Vector3.zero);

                GameObject cutIn2 = Instantiate(cutInPrefab);
                cutIn2.transform.SetParent(GameObject.Find("Canvas").transform,false);
                cutIn2.GetComponent<CutInMove>().Init(1);

                coolTime[1] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN2);
                moveTime[1] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP2);
                break;

            case SPECIAL_ATTACK_TYPE.CRITICAL:
                attackExecManagerScript[(int)attackType].StartExec(0, ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP3) + ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN3));
                ScriptManager.logManagerScript.CreateInformation("活路を発動しました", LogManager.LOG_COLOR.BLUE);
                isCreateLog1[(int)attackType] = false;


                //--------------Effect
                managerScript = GameObject.Find("effectManager").GetComponent<effectManager>();
                managerScript.CreateEffect(effectManager.EFFECTLIST.SKILL03, Vector3.zero, Vector3.zero);

                GameObject cutIn3 = Instantiate(cutInPrefab);
                cutIn3.transform.SetParent(GameObject.Find("Canvas").transform, false);
                cutIn3.GetComponent<CutInMove>().Init(2);

                coolTime[2] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN3);
                moveTime[2] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP3);
                break;


            case SPECIAL_ATTACK_TYPE.MONEY_UP:
                attackExecManagerScript[(int)attackType].StartExec(0, ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP4) + ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN4));
                ScriptManager.logManagerScript.CreateInformation("荒稼ぎを発動しました", LogManager.LOG_COLOR.BLUE);
                isCreateLog1[(int)attackType] = false;

                //--------------Effect
                managerScript = GameObject.Find("effectManager").GetComponent<effectManager>();
                managerScript.CreateEffect(effectManager.EFFECTLIST.SKILL04, Vector3.zero, Vector3.zero);

                GameObject cutIn4 = Instantiate(cutInPrefab);
                cutIn4.transform.SetParent(GameObject.Find("Canvas").transform, false);
                cutIn4.GetComponent<CutInMove>().Init(3);

                coolTime[3] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN4);
                moveTime[3] = ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_UP4);
                break;

            case SPECIAL_ATTACK_TYPE.JET_STREAM_ATTACK:
                //----------SE
                ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.SPECIAL_ATTACK5);

                // The hit lands at once: the value from GetReaderSkill5Str is set as critical
                // damage, and then the current enemy is defeated.
                ScriptManager.enemyManagerScript.SetCriticalDamage(ScriptManager.charaManagerScript.GetReaderSkill5Str());
                ScriptManager.enemyManagerScript.DefeatEnemy();

                // Keeps the largest such hit as the record returned by GetNowSpecialDamageRecord.
                if (nowSpecialDamageRecord < ScriptManager.charaManagerScript.GetReaderSkill5Str())
                {
                    nowSpecialDamageRecord = ScriptManager.charaManagerScript.GetReaderSkill5Str();
                }
                ScriptManager.logManagerScript.CreateInformation("一斉攻撃を発動しました", LogManager.LOG_COLOR.BLUE);
                // The damage is formatted with "N0" group separators before it is placed into the
                // log text.
                ScriptManager.logManagerScript.CreateInformation(ScriptManager.logManagerScript.GetStringSpecialAttackText(ScriptManager.charaManagerScript.GetReaderSkill5Str().ToString("N0")), LogManager.LOG_COLOR.BLUE);
                // Unlike the other slots, this executor runs only for the DOWN5 rate. Its whole
                // span is the cooldown shown in Update's slot 4 block, and moveTime and coolTime
                // stay untouched.
                attackExecManagerScript[(int)attackType].StartExec(0, ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.SPECIAL_ATTACK_TIME_DOWN5));

                //--------------Effect
                managerScript = GameObject.Find("effectManager").GetComponent<effectManager>();
                managerScript.CreateEffect(effectManager.EFFECTLIST.SKILL05, Vector3.zero, Vector3.zero);

                GameObject cutIn5 = Instantiate(cutInPrefab);
                cutIn5.transform.SetParent(GameObject.Find("Canvas").transform, false);
                cutIn5.GetComponent<CutInMove>().Init(4);

                ScriptManager.cameraMoveScript.OnIsShakeMove(EnemyManager.ENEMY_TYPE.GREAT_BOSS);



                break;
        }
    }

    //リアルタイムでLv条件(奥義Lv指定)
    public void CheckSpecialAttack()
    {

        // Unlock is recomputed from character 0's level on every call, so a level below limitLv
        // locks the slot again. The loop runs over the executor count, so specialAttackInfo must
        // be at least that long.
        for (int i = 0; i < attackExecManagerScript.Length; i++)
        {
            if (ScriptManager.charaManagerScript.GetCharaLv(0) >= specialAttackInfo[i].limitLv)
            {
                specialAttackInfo[i].isUnLock = true;
            }
            else
            {
                specialAttackInfo[i].isUnLock = false;
            }
        }
    }

    //スペシャル攻撃した合計回数
    public int GetSpecialAttackNum()
    {
        return this.specialAttackNum;
    }

    public float GetNowRate(int index)
    {
        // Returns the value from Update's last frame: the skill rate while active, otherwise 0 or
        // 1 depending on the slot.
        return this.specialAttackInfo[index].nowRate;
    }

    public decimal GetNowSpecialDamageRecord()
    {
        return this.nowSpecialDamageRecord;
    }

    //セーブ
    public void Save()
    {
        //PlayerPrefs

        for (int i = 0; i < specialAttackInfo.Length; i++)
        {
            // Keys carry the slot index as a suffix, as in specialAttackLv0. Bools are stored as
            // their ToString text so Load can read them back with bool.Parse.
            PlayerPrefs.SetInt("specialAttackLv" + i, specialAttackInfo[i].lv);
            PlayerPrefs.SetString("specialAttackIsUnLock" + i, specialAttackInfo[i].isUnLock.ToString());
        }

        PlayerPrefs.SetInt("specialAttackNum", specialAttackNum);
        // The decimal record is stored as a string because PlayerPrefs has no decimal setter.
        PlayerPrefs.SetString("nowSpecialDamageRecord", nowSpecialDamageRecord.ToString());



        // The message flags are saved so that a pending end or ready message is still posted after
        // a reload.
        for (int i = 0; i < isCreateLog1.Length; i++)
        {
            PlayerPrefs.SetString("isCreateLog1" + i.ToString(), isCreateLog1[i].ToString());
        }
        for (int i = 0; i < isCreateLog2.Length; i++)
        {
            PlayerPrefs.SetString("isCreateLog2" + i.ToString(), isCreateLog2[i].ToString());
        }


        // Phase lengths are saved because Update needs them to split the executor's elapsed time
        // after a reload.
        for (int i = 0; i < coolTime.Length; i++)
        {
            PlayerPrefs.SetFloat("AttackCoolTime" + i, coolTime[i]);
        }

        for (int i = 0; i < moveTime.Length; i++)
        {
            PlayerPrefs.SetFloat("AttackMoveTime" + i, moveTime[i]);
        }
    }

    //ロード
    public void Load()
    {
        // specialAttackLv0 marks an earlier save. Every other key that Save writes must exist
        // alongside it, because the Parse calls below throw on empty text.
        if (PlayerPrefs.HasKey("specialAttackLv0"))
        {

            for (int i = 0; i < specialAttackInfo.Length; i++)
            {
                specialAttackInfo[i].lv = PlayerPrefs.GetInt("specialAttackLv" + i);
                specialAttackInfo[i].isUnLock = bool.Parse(PlayerPrefs.GetString("specialAttackIsUnLock" + i));

            }

            specialAttackNum = PlayerPrefs.GetInt("specialAttackNum");
            nowSpecialDamageRecord = decimal.Parse(PlayerPrefs.GetString("nowSpecialDamageRecord"));
            for (int i = 0; i < isCreateLog1.Length; i++)
            {
                isCreateLog1[i] = bool.Parse(PlayerPrefs.GetString("isCreateLog1" + i.ToString()));
            }
            for (int i = 0; i < isCreateLog2.Length; i++)
            {
                isCreateLog2[i] = bool.Parse(PlayerPrefs.GetString("isCreateLog2" + i.ToString()));
            }
            for (int i = 0; i < coolTime.Length; i++)
            {
                coolTime[i] = PlayerPrefs.GetFloat("AttackCoolTime" + i);
            }
            for (int i = 0; i < moveTime.Length; i++)
            {
                moveTime[i] = PlayerPrefs.GetFloat("AttackMoveTime" + i);
            }
        }

        //SpecialAttackManagerを渡す
        for (int i = 0; i < attackExecManagerScript.Length; i++)
        {
            // Runs whether or not saved data exists: each executor receives this GameObject, and
            // then the unlock flags are recomputed.
            attackExecManagerScript[i].SetExecObject(this.gameObject);
        }

        CheckSpecialAttack();
    }
}
