/*
 * Refreshes the enemy panel each frame from EnemyManager. It sets the HP bar and takes the name
 * from bossName by enemy enum index. For enemies that are not NORMAL it also shows a boss timer
 * bar and a seconds label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyDataGrp : MonoBehaviour
{
    public Text enemyNameText;
    public Text bossTimeText;
    public string[] bossName;
    public Slider enemyHP;
    public Slider bossTime;
    public GameObject bossGage;
    public GameObject bossSecond;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Skipped when max life is 0 so nothing is divided by zero; the bar then keeps its last
        // value.
        if (ScriptManager.enemyManagerScript.GetNowMaxEnemyLife() != 0)
        {
            enemyHP.value =
            (float)(ScriptManager.enemyManagerScript.GetNowEnemyLife() /
            ScriptManager.enemyManagerScript.GetNowMaxEnemyLife());
        }

        enemyNameText.text = bossName[(int)ScriptManager.enemyManagerScript.GetEnemyName()];

        switch (ScriptManager.enemyManagerScript.GetEnemyType())
        {
            case EnemyManager.ENEMY_TYPE.NORMAL:
                bossGage.SetActive(false);
                bossSecond.SetActive(false);
                break;
            default:
                // The limit is the BOSS_TIME_LIMIT_UP skill rate. With a limit of 30 and a count
                // of 12.4, the bar shows 0.587 and the label shows 17s, truncated and padded to
                // two digits.
                bossTime.value =
                1 -
                (ScriptManager.enemyManagerScript.GetBossCount() /
                ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_TIME_LIMIT_UP));
                bossGage.SetActive(true);
                bossSecond.SetActive(true);

                float baseTimeLimit =
                ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_TIME_LIMIT_UP) -
                ScriptManager.enemyManagerScript.GetBossCount();

                bossTimeText.text = ((int)baseTimeLimit).ToString().PadLeft(2, '0') + "s";
                break;
        }
    }
}
