/*
 * Runs the battle loop of a tap game: one enemy at a time is spawned as a normal enemy, middle
 * boss or great boss, loses life to player taps and to NakamaSubEnemyLife, and on death pays out
 * money, points and diamonds before stageLv advances. Update lets taps, the character death roll
 * and the boss time limit run only while an enemy exists and none of the listed windows is open;
 * when a boss runs out of time, CheckAdsWindow either opens an ad window or calls ResetStage.
 * Enemy life grows from formerBossLife, which each boss defeat replaces with that boss's life
 * before HP reduction. Fields marked Save go to PlayerPrefs in Save and come back in Load, which
 * ends by creating the enemy and background. CreateEnemy does nothing while enemyPrefabData is
 * non-null, so the old enemy object must be gone before the next one appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour
{
	/// <summary>
	/// Base life for the current cycle. CreateNormalEnemy resets it to baseBossLife at stageLv 0,
	/// boss creation multiplies it by the boss rate, and each boss defeat overwrites it with that
	/// boss's defaultEnemyLife. Saved as a string because it is a decimal.
	/// </summary>
	private decimal formerBossLife;//Save
	private ENEMY_NAME enemyName;
	private ENEMY_TYPE enemyType;
	[System.Serializable]
	public class EnemyInfo
	{
		public int id;
		public ENEMY_NAME enemyName;
		public int weight;
		public bool isTokyo;
		public int tokyoBgIndex;
	}
	/// <summary>
	/// Info and prefab arrays are parallel: the same index picks a prefab and its EnemyInfo, so
	/// each pair must have matching order and length.
	/// </summary>
	public EnemyInfo[] normalEnemyInfo;
	public GameObject[] normalEnemyPrefab;
	public EnemyInfo[] middleBossInfo;
	public GameObject[] middleBossPrefab;
	public EnemyInfo[] greatBossInfo;
	public GameObject[] greatBossPrefab;
	public GameObject tutorialEnemyPrefab;
	private GameObject enemyPrefabData;
	/// <summary>
	/// Normal enemies defeated since the last boss appeared. CreateEnemy compares it with the
	/// NORMAL_ENEMY_NUM_DOWN rate to decide when a boss comes, and ResetStage rolls stageLv back by
	/// it.
	/// </summary>
	private int enemyDefeatCount;//Save
	/// <summary>
	/// Middle bosses defeated since the last great boss. At 9 or more, the next boss is a great
	/// boss, and the background and normal enemy pool follow greatBossInfo instead of
	/// middleBossInfo.
	/// </summary>
	private int greatBossCount;//Save
	public int stageLv;//Save
	private int nowMaxStageLv;//Save
	/// <summary>
	/// Rotation index into the middle boss arrays; advanced on each middle boss defeat and wrapped
	/// to 0 at the end.
	/// </summary>
	private int middleBossRotationIndex;//Save
	private int greatBossRotationIndex;//Save

	/// <summary>
	/// Seconds spent on the current boss. It is compared with the BOSS_TIME_LIMIT_UP skill rate,
	/// and CreateEnemy and ResetBoss set it back to zero.
	/// </summary>
	private float bossTimeCount;//Save
	public ExecManager ExecAdMoneyManagerScript;
	/// <summary>
	/// Counts boss timeouts since the last ad window and indexes isRandomAd. With slot 2 as the
	/// true slot, timeouts at index 0 and 1 reset the stage and the third timeout opens the window.
	/// </summary>
	public int randomAdIndex;//Save
	public GameObject AdsBossWindowPrefab;
	private GameObject AdsBossWindowData;
	public GameObject damageTextPrefab;
	public CharaManager charaManagerScript;

	public float baseBossLife = 5f;
	public float middleBossLifeRate = 1.25f;
	public float greatBossLifeRate = 1.5f;
	public float normalEnemyLifeRate = 0.5f;
	public float normalEnemyPowerUpRate = 1.5f;
	public float moneyRate = 0.03f;
	/// <summary>
	/// enemyLife is the live value hits subtract from. enemyMaxLife is the life at spawn after HP
	/// reduction and the cap, used for money and one-hit checks. defaultEnemyLife is the life
	/// before HP reduction and becomes the next formerBossLife after a boss.
	/// </summary>
	private decimal enemyLife = 5;
	private decimal enemyMaxLife = 5;
	private decimal defaultEnemyLife = 5;
	/// <summary>
	/// Kill count per ENEMY_NAME, indexed by the enum value. Its 20 slots cover the 17 names, and
	/// each slot is saved under its own key.
	/// </summary>
	public int[] enemyDefeatNum = new int[20];//Save

	/// <summary>
	/// stageLv is clamped to 0..9999. At 9999, CreateEnemy always spawns a great boss.
	/// </summary>
	private int stageLvMax = 10000;
	/// <summary>
	/// Set when a boss hit sets a new tap damage record, or when a great boss dies to a single tap.
	/// CreateBossSnsWindow clears it only when its 40% roll succeeds.
	/// </summary>
	private bool isBossTweetCreate;
	/// <summary>
	/// Tap hits on the current great boss; reset to 0 when that boss's life reaches zero.
	/// </summary>
	private int bossDamageNum;
	private int oneKillNum;//Save

	/// <summary>
	/// Tap hits on the current enemy; DefeatEnemy resets it. A value of 1 at the moment of death
	/// means a one-tap kill. Ally damage does not increment it.
	/// </summary>
	private int enemyDamageCount;
	/// <summary>
	/// Great boss defeats since the last review or SNS window.
	/// </summary>
	private int snsBossCount;//Save
	private bool isReview;//Save

	public GameObject reviewWindowPrefab;
	public GameObject snsBossWindowPrefab;

	public int[] randomAdIndexArray;
	/// <summary>
	/// After InitRandomAd, exactly one of the five slots is true.
	/// </summary>
	public bool[] isRandomAd = new bool[5];

	/// <summary>
	/// Percent chance of a death per living character per check, scaled by the CHARA_DEAD_RATE
	/// skill. With 3 characters and a rate of 1, the roll is Random.Range(0, 100) &lt; 15, a 15%
	/// chance.
	/// </summary>
	public int baseDieRate = 5;
	private float deathCheckCount;//Save
	public int snsBossTiming = 3;
	/// <summary>
	/// Seconds between death checks. Bosses use the shorter deathBossCheckTiming.
	/// </summary>
	public float deathNormalCheckTiming = 20;
	public float deathBossCheckTiming = 14;
	/// <summary>
	/// True from boss creation until that boss dies or TenseiReset runs.
	/// </summary>
	private bool isBossButton;//Save

	/// <summary>
	/// One tier row. createBossDiaStep acts as a stage threshold in the step tables and as a leader
	/// level threshold in the reader-level table. createReaderLvRate is only read from the
	/// reader-level table.
	/// </summary>
	[System.Serializable]
	public class BossDiaCreateInfo
	{
		public int createBossDiaStep;
		public int createBossDiaNum;
		public float createReaderLvRate;
	}
	/// <summary>
	/// Scanned in order, and the first entry whose step is at or below stageLv gives the diamond
	/// count, so the array order decides which tier wins.
	/// </summary>
	public BossDiaCreateInfo[] bossDiaCreateInfo;
	/// <summary>
	/// Scanned in order, and the first entry whose step is at or above stageLv is used.
	/// </summary>
	public BossDiaCreateInfo[] tenseDiaStepCreateInfo;
	/// <summary>
	/// Entry 0's step is the leader level needed for any bonus. After that, the first entry whose
	/// step is at or above the leader's level supplies createReaderLvRate.
	/// </summary>
	public BossDiaCreateInfo[] tenseDiaReaderLvCreateInfo;
	/// <summary>
	/// Number of great boss kills between diamond drops.
	/// </summary>
	public int bossDiaCreateCountMax = 10;
	public int bossDiaCreateCount;//Save
	public GameObject tenseiWindowPrefab;

	public GameObject bossStageEffectPrefab;
	public GameObject stageEffectPrefab;
	public GameObject bossDeleteEffectPrefab;
	public GameObject bloodEffectPrefab;
	public SpriteRenderer bgSpriteRender;
	public Sprite[] tokyoBgSprite;
	public string[] tokyoBgName;
	public Sprite[] osakaBgSprite;
	public string[] osakaBgName;
	/// <summary>
	/// Advanced when a boss whose info is not isTokyo dies, and wrapped at osakaBgSprite.Length.
	/// The same index reads all five osaka sprite arrays and osakaBgName, so each must be at least
	/// that long.
	/// </summary>
	private int osakaBgRotationIndex;//Save
	public SpriteRenderer bgSpriteRenderPart1;
	public SpriteRenderer bgSpriteRenderPart2;
	public SpriteRenderer bgSpriteRenderPart3;
	public SpriteRenderer bgSpriteRenderPart4;
	public Sprite[] tokyoBgSpritePart1;
	public Sprite[] tokyoBgSpritePart2;
	public Sprite[] tokyoBgSpritePart3;
	public Sprite[] tokyoBgSpritePart4;
	public Sprite[] osakaBgSpritePart1;
	public Sprite[] osakaBgSpritePart2;
	public Sprite[] osakaBgSpritePart3;
	public Sprite[] osakaBgSpritePart4;

	/// <summary>
	/// Each defeat's money total is split evenly over this many money objects.
	/// </summary>
	public int normalCreateMoneyNum = 5;
	public int middleCreateMoneyNum = 10;
	public int greatCreateMoneyNum = 15;
	
	/// <summary>
	/// Points per defeat are (base + (stageLv + 1) * (commonPointRateA + type rate)) * skill rate,
	/// truncated to long. With a normal base of 1 at stageLv 99: 1 + 100 * 0.001 + 100 * 0.004 =
	/// 1.5, which becomes 1 point.
	/// </summary>
	public double normalBasePoint;
	public double middleBossBasePoint;
	public double greatBossBasePoint;
	public double commonPointRateA = 0.001f;
	public double normalPointRateA = 0.004f;
	public double middleBossPointRateA = 0.006f;
	public double greateBossPointRateA = 0.008f;

	public Text stageNumText;

	/// <summary>
	/// Upper limit on enemyLife, applied after HP reduction in every enemy creator.
	/// </summary>
	public decimal greateBossHpMax = 3464541141130288;
	/// <summary>
	/// Makes the final-stage diamond drop happen once; only TenseiReset clears it.
	/// </summary>
	private bool isStageMaxBoss;

	/// <summary>
	/// Set when the ad window opens. CheckAdsWindow does nothing while it is set, and CreateEnemy
	/// clears it.
	/// </summary>
	public static bool isAdsWindow;
	// Use this for initialization
	void Start()
	{
	}

	private void InitRandomAd()
	{
		// The integer Range excludes the upper bound, so 0..4 matches the five slots.
		int randomValue = UnityEngine.Random.Range(0, 5);
		for (int i = 0; i < isRandomAd.Length; i++)
		{
			if (i == randomValue)
			{
				isRandomAd[i] = true;
			}
			else
			{
				isRandomAd[i] = false;
			}
		}
	}

	/// <summary>
	/// Set when the ad window opens. While it is set, ResetStage returns without rolling back,
	/// until ResetBoss clears it.
	/// </summary>
	public static bool isBossReStart = false;
	private void CheckAdsWindow()
	{
		if (isAdsWindow)
		{
			return;
		}

		Debug.Log("Boss Windows Check");
		if (AdsBossWindowData)
		{
			Debug.Log("Boss Windows Error");
		}
		// Without a ready video, the ad path is skipped and the boss timeout only resets the
		// stage.
		if (ScriptManager.adManagerScript.isVideoReady())
		{
			if (isRandomAd[randomAdIndex])
			{
				randomAdIndex = 0;
				InitRandomAd();
				Debug.Log("Boss Windows Start");
				AdsBossWindowData = Instantiate(AdsBossWindowPrefab);
				AdsBossWindowData.transform.SetParent(GameObject.Find("Canvas").transform, false);
				isAdsWindow = true;
				isBossReStart = true;
			}
			else
			{
				// Not the chosen slot: the stage rolls back and the counter moves toward the true
				// slot.
				ResetStage();
				randomAdIndex++;
			}
		}
		else
		{
			ResetStage();
		}
	}

	void Update()
	{

		// Restarts the main BGM whenever nothing is playing, for example after the non-looping
		// BOSS_JIN track ends.
		if (!ScriptManager.soundManagerScript.GetIsPlayingBgm())
		{
			ScriptManager.soundManagerScript.PlayBGM(SoundManager.BGM.MAIN, true);
		}

		// stageLv is 0-based, so the display adds one.
		stageNumText.text = (stageLv + 1).ToString();

		// Cleared each frame. EnemyTap sets it on a hit, so the plain tap effect below appears
		// only for clicks that did not hit.
		isEnemyTap = false;

		// The gate matches the names of instantiated objects, so renaming one of these prefabs or
		// objects stops it from blocking taps.
		if(enemyPrefabData!=null&& AdsBossWindowData==null&&GameObject.Find("reviewBossWindow(Clone)")==null && GameObject.Find("TwitterBossWindow(Clone)") == null && GameObject.Find("ReaderDetailWindow(Clone)") == null && GameObject.Find("NakamaDetailWindow(Clone)") == null && GameObject.Find("GantzRoomMenu(Clone)") == null && GameObject.Find("StatusMenu(Clone)") == null && GameObject.Find("ShopDetail1(Clone)") == null && GameObject.Find("ShopDetail2(Clone)") == null && GameObject.Find("ShopDetail3(Clone)") == null && GameObject.Find("BackKeyPanel") == null && GameObject.Find("AdsBossWindow(Clone)")==null&& GameObject.Find("AdsMainWindow(Clone)") == null)
		{
			EnemyTap();
			DeathCheck();

			if (enemyType == ENEMY_TYPE.GREAT_BOSS || enemyType == ENEMY_TYPE.MIDDLE_BOSS)
			{
				if (AdsBossWindowData == null && !enemyPrefabData.GetComponent<Enemy>().GetIsDelete())
				{
					// Timing uses GameManager.deltaTime, not Time.deltaTime.
					bossTimeCount += GameManager.deltaTime;

					// The limit in seconds is the BOSS_TIME_LIMIT_UP skill rate. After a timeout,
					// ResetStage marks the enemy deleted, and the GetIsDelete check stops the
					// timer.
					if (bossTimeCount >= ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_TIME_LIMIT_UP))
					{
						ScriptManager.soundManagerScript.PlayBGM(SoundManager.BGM.MAIN, true);
						CheckAdsWindow();
					}
				}
			}
		}

		if (!isEnemyTap)
		{
			// Gives tap feedback when a click did not damage the enemy; nothing is shown without a
			// live enemy.
			if (Input.GetMouseButtonDown(0))
			{
				if (enemyPrefabData == null)
				{
					return;
				}
				if (enemyPrefabData.GetComponent<Enemy>().GetIsDelete())
				{
					return;
				}
				ScriptManager.gameManagerScript.CreateTapEffect();
			}
		}
	}

	private void DeathCheck()
	{
		// Deaths are paused while a HelpManager object exists.
		if (GameObject.Find("HelpManager") != null)
		{
			return;
		}

		// The count carries over between enemy types, so a normal-to-boss switch keeps the time
		// already gathered.
		deathCheckCount += GameManager.deltaTime;
		if (enemyType == ENEMY_TYPE.GREAT_BOSS || enemyType == ENEMY_TYPE.MIDDLE_BOSS)
		{
			if (deathBossCheckTiming < deathCheckCount)
			{

				// Each live character adds baseDieRate percent, scaled by the skill rate. A result
				// of 100 or more makes a death certain.
				if (UnityEngine.Random.Range(0, 100) < baseDieRate * charaManagerScript.GetNowCharaNum() * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CHARA_DEAD_RATE))
				{
					RandomDieChara();
				}
				// Reset after every check, whether or not anyone died.
				deathCheckCount = 0;
			}
		}
		else
		{
			if (deathNormalCheckTiming < deathCheckCount)
			{

				if (UnityEngine.Random.Range(0, 100) < baseDieRate * charaManagerScript.GetNowCharaNum() * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CHARA_DEAD_RATE))
				{
					RandomDieChara();
				}
				deathCheckCount = 0;
			}
		}
	}

	public GameObject GetEnemyPrefabData()
	{
		return enemyPrefabData;
	}

	public void ResetStage()
	{
		// While the ad window is pending, progress is kept.
		if (isBossReStart)
		{
			return;
		}

		if (enemyType == ENEMY_TYPE.GREAT_BOSS || enemyType == ENEMY_TYPE.MIDDLE_BOSS)
		{
			// A boss timeout takes stageLv back by the normal-enemy count of one cycle.
			// enemyDefeatCount was already zeroed when the boss spawned. With a rate of 10, a boss
			// at stageLv 20 returns to 10.
			stageLv -= (int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN);
		}
		else
		{
			// A normal enemy reset undoes only the normals defeated in this cycle.
			stageLv -= enemyDefeatCount;
		}
		enemyDefeatCount = 0;
		// Passes true, unlike defeats and the reset paths, which pass false.
		enemyPrefabData.GetComponent<Enemy>().OnIsDelete(true);
	}

	public void ResetBossStage()
	{
		// Moves stageLv forward so that enemyDefeatCount equals the boss threshold, making the
		// next CreateEnemy spawn a boss. With stageLv 13, a count of 3 and a rate of 10, the
		// results are stageLv 20 and a count of 10.
		stageLv = stageLv - enemyDefeatCount + (int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN);
		enemyDefeatCount = (int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN);
		enemyPrefabData.GetComponent<Enemy>().OnIsDelete(false);
	}

	/// <summary>
	/// Leader level means GetCharaLv(0). At or above entry 0 of the reader table, diamonds are
	/// stepNum * TENSEI_DIAMOND_UP + stepNum * readerRate. With 5, 1 and 0.5, the loop runs while j
	/// &lt; 7.5, giving 8 diamonds. No matching stage tier means no diamonds.
	/// </summary>
	public void CreateTenseiDia()
	{
		if (charaManagerScript.GetCharaLv(0) >= tenseDiaReaderLvCreateInfo[0].createBossDiaStep)
		{
			for (int i = 0; i < tenseDiaStepCreateInfo.Length; i++)
			{
				if (stageLv <= tenseDiaStepCreateInfo[i].createBossDiaStep)
				{
					int bonusIndex = 0;
					while (bonusIndex < tenseDiaReaderLvCreateInfo.Length)
					{
						Debug.Log("bonusIndex============" + bonusIndex);
						if (charaManagerScript.GetCharaLv(0) <= tenseDiaReaderLvCreateInfo[bonusIndex].createBossDiaStep)
						{
							for (int j = 0; j < (tenseDiaStepCreateInfo[i].createBossDiaNum * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP) + (tenseDiaStepCreateInfo[i].createBossDiaNum * tenseDiaReaderLvCreateInfo[bonusIndex].createReaderLvRate)); j++)
							{
								Debug.Log("createIndex============" + j);
								ScriptManager.gameManagerScript.CreateDiamondObj();
							}
							return;
						}
						bonusIndex++;
					}
				}
			}
		}
		else
		{

			// Below the leader threshold, only the stage tier count times TENSEI_DIAMOND_UP is
			// used.
			for (int i = 0; i < tenseDiaStepCreateInfo.Length; i++)
			{
				if (stageLv <= tenseDiaStepCreateInfo[i].createBossDiaStep)
				{
					Debug.Log("ダイヤ生成数＝＝＝＝" + tenseDiaStepCreateInfo[i].createBossDiaNum * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP));
					for (int j = 0; j < tenseDiaStepCreateInfo[i].createBossDiaNum * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP); j++)
					{
						ScriptManager.gameManagerScript.CreateDiamondObj();
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Returns only the leader bonus part, truncated to int. It is 0 below the leader threshold or
	/// when no tier matches.
	/// </summary>
	public int GetTenseiLvDia()
	{

		if (charaManagerScript.GetCharaLv(0) >= tenseDiaReaderLvCreateInfo[0].createBossDiaStep)
		{
			for (int i = 0; i < tenseDiaStepCreateInfo.Length; i++)
			{
				if (stageLv <= tenseDiaStepCreateInfo[i].createBossDiaStep)
				{
					int bonusIndex = 0;
					while (bonusIndex < tenseDiaReaderLvCreateInfo.Length)
					{
						if (charaManagerScript.GetCharaLv(0) <= tenseDiaReaderLvCreateInfo[bonusIndex].createBossDiaStep)
						{
							return (int)((tenseDiaStepCreateInfo[i].createBossDiaNum * tenseDiaReaderLvCreateInfo[bonusIndex].createReaderLvRate));
						}
						bonusIndex++;
					}
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns the stage part times TENSEI_DIAMOND_UP, truncated, or -1 when no tier matches.
	/// </summary>
	public int GetTenseiStepDia()
	{
		if (charaManagerScript.GetCharaLv(0) >= tenseDiaReaderLvCreateInfo[0].createBossDiaStep)
		{
			for (int i = 0; i < tenseDiaStepCreateInfo.Length; i++)
			{
				if (stageLv <= tenseDiaStepCreateInfo[i].createBossDiaStep)
				{
					int bonusIndex = 0;
					while (bonusIndex < tenseDiaReaderLvCreateInfo.Length)
					{
						Debug.Log("bonusIndex============" + bonusIndex);
						if (charaManagerScript.GetCharaLv(0) <= tenseDiaReaderLvCreateInfo[bonusIndex].createBossDiaStep)
						{
							return (int)((tenseDiaStepCreateInfo[i].createBossDiaNum * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP)));
						}
						bonusIndex++;
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < tenseDiaStepCreateInfo.Length; i++)
			{
				if (stageLv <= tenseDiaStepCreateInfo[i].createBossDiaStep)
				{
					return (int)(tenseDiaStepCreateInfo[i].createBossDiaNum * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.TENSEI_DIAMOND_UP));
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Resets progress but keeps formerBossLife, kill counts and the osaka rotation. Because
	/// stageLv becomes 0, the next normal enemy resets formerBossLife to baseBossLife.
	/// </summary>
	public void TenseiReset()
	{
		isBossButton = false;
		stageLv = 0;
		enemyDefeatCount = 0;
		greatBossCount = 0;
		middleBossRotationIndex = 0;
		greatBossRotationIndex = 0;
		bossTimeCount = 0f;
		// An existing enemy is marked for deletion rather than replaced; a new one is created only
		// when none exists.
		if (enemyPrefabData != null)
		{
			enemyPrefabData.GetComponent<Enemy>().OnIsDelete(false);
		}
		else {
			CreateEnemy(true);
		}
		isStageMaxBoss = false;
	}

	public void ResetBoss()
	{
		bossTimeCount = 0f;
		isBossReStart = false;
	}

	public float GetBossCount()
	{
		return bossTimeCount;
	}

	private bool isEnemyTap;
	private void EnemyTap()
	{
		//タップ数を取得。
		int tapCount = 0;
		// tapCount is only tested for > 0, so several new touches in one frame still deal a single
		// hit.
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{//その指が触れた瞬間かどうか。
				tapCount++;
			}
		}
		//Mathf.Min 渡されたパラメータふたつから、小さいほうをかえす。
		tapCount = Mathf.Min(tapCount, 3);

		if (tapCount > 0)//指がひとつ以上ふれたとき
		{
			//カメラの値をワールド座標からビューポート空間に変換
			//画面例えばキャラが動く部分とか少年タイムに入りました〜とかのイベント部分は場所によって動かないようにする

			if (GameObject.Find("HelpManager") != null && GameObject.Find("HelpManager").GetComponent<HelpManager>().GetStateNum() != 2)
			{
				return;
			}
			if (ScriptManager.iconManagerScript.GetNowIconType() == IconManager.ICON_TYPE.PERFECT_POINT)
			{
				return;
			}
			// Unless the icon menu is closed, a new touch in the bottom 42% of the viewport
			// cancels the hit.
			if (ScriptManager.iconManagerScript.GetNowIconType() != IconManager.ICON_TYPE.CLOSE)
			{
				for (int i = 0; i < Input.touches.Length; i++)
				{
					Vector3 touchPlace = Camera.main.ScreenToViewportPoint(Input.touches[i].position);
					if (Input.touches[i].phase == TouchPhase.Began && touchPlace.y < 0.42f)
					{
						return;
					}
				}
			}

			if (ScriptManager.iconManagerScript.GetIsCheckTouchUguiButton())
			{
				return;
			}
			if (!enemyPrefabData.GetComponent<Enemy>().GetIsDelete())
			{
				enemyPrefabData.GetComponent<Enemy>().OnIsDamage();
				GameObject.Find("Chara0").GetComponent<CharaMove>().SetAnimState(CharaMove.ANIM_STATE.ATTACK);
				ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.Y_GUN);
				ScriptManager.gameManagerScript.CreateTapEffect2();
				isEnemyTap = true;

				ScriptManager.gameManagerScript.AddTapNum();

				// The crit chance in percent is the skill rate plus the CRITICAL special attack
				// rate, compared with a float roll.
				if (UnityEngine.Random.Range(0f, 100f) < (ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.CRITICAL_PERCENTAGE_UP) + ScriptManager.specialAttackManagerScript.GetNowRate((int)SpecialAttackManager.SPECIAL_ATTACK_TYPE.CRITICAL)))
				{
					SetCriticalDamage(ScriptManager.charaManagerScript.GetPlayerCriticalSumStr());
				}
				else
				{
					decimal damage = charaManagerScript.GetPlayerSumStr();

					GameObject damageData = Instantiate(damageTextPrefab);
					damageData.name = "DamageText";
					damageData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					TapSubEnemyLife(damage);

					// It counts as a one-hit kill only when this is the first hit, its damage is
					// at least the full spawn life, and life has dropped to zero.
					if (enemyDamageCount == 1 && enemyMaxLife <= damage)
					{
						if (enemyLife <= 0)
						{
							oneKillNum++;
							if (oneKillNum >= int.MaxValue)
							{
								oneKillNum = int.MaxValue;
							}
							damageData.GetComponent<DamageTextMove>().Init(true, damage);
						}
						else {
							damageData.GetComponent<DamageTextMove>().Init(false, damage);
						}
					}
					else {
						damageData.GetComponent<DamageTextMove>().Init(false, damage);
					}
				}
				// DefeatEnemy does nothing while life is above zero, so calling it after every hit
				// is enough.
				DefeatEnemy();
			}
		}
	}

	/// <summary>
	/// Always shows critical text. A first hit that kills counts as a one-hit kill without the
	/// full-life comparison the normal hit uses.
	/// </summary>
	public void SetCriticalDamage(decimal damage)
	{
		GameObject damageData = Instantiate(damageTextPrefab);
		damageData.name = "DamageText";
		damageData.transform.SetParent(GameObject.Find("Canvas").transform, false);

		damageData.GetComponent<DamageTextMove>().Init(true, damage);
		TapSubEnemyLife(damage);
		if (enemyDamageCount == 1 && enemyLife <= 0)
		{
			oneKillNum++;
			if (oneKillNum >= int.MaxValue)
			{
				oneKillNum = int.MaxValue;
			}
		}
	}

	public void DefeatEnemy()
	{
		// Runs only once life has reached zero. Every defeat ends with OnIsDelete(false) and the
		// stage advance below.
		if (enemyLife <= 0)
		{
			Instantiate(bossDeleteEffectPrefab);
			ScriptManager.soundManagerScript.PlaySE(SoundManager.SE.ENEMY_DEFEAT);
			enemyDamageCount = 0;
			ScriptManager.cameraMoveScript.OnIsShakeMove(enemyType);
			switch (enemyType)
			{
				case ENEMY_TYPE.NORMAL:
					enemyDefeatCount++;
					// Money is spawn life * moneyRate * skill rate * special attack rate. Life 100
					// at 0.03 and rates of 1 gives 3, split over 5 objects of 0.6.
					decimal normalEnemyMoney = enemyMaxLife * (decimal)moneyRate * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_MONEY_UP) * (decimal)ScriptManager.specialAttackManagerScript.GetNowRate((int)SpecialAttackManager.SPECIAL_ATTACK_TYPE.MONEY_UP);

					// The ADD_MONEY_UP multiplier applies while ExecAdMoneyManagerScript is not
					// finished.
					if (!ExecAdMoneyManagerScript.IsFinish())
					{
						normalEnemyMoney *= (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ADD_MONEY_UP);
					}

					for (int i = 0; i < normalCreateMoneyNum; i++)
					{
						ScriptManager.gameManagerScript.CreateMoneyObj(normalEnemyMoney / normalCreateMoneyNum, false);
					}

					for (int i = 0; i < 4; i++)
					{
						GameObject bloodEffectData = Instantiate(bloodEffectPrefab);
						bloodEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					}

					ScriptManager.gameManagerScript.AddPoint((long)((normalBasePoint + (stageLv + 1) * commonPointRateA + (stageLv + 1) * normalPointRateA) * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_POINT_UP)));
					break;
				case ENEMY_TYPE.MIDDLE_BOSS:
					// Checks the boss just killed before its rotation index moves on.
					if (!middleBossInfo[middleBossRotationIndex].isTokyo)
					{
						osakaBgRotationIndex++;
						if (osakaBgRotationIndex >= osakaBgSprite.Length)
						{
							osakaBgRotationIndex = 0;
						}
					}
					// Counts middle bosses toward the great boss at 9.
					greatBossCount++;
					middleBossRotationIndex++;
					if (middleBossInfo.Length <= middleBossRotationIndex)
					{
						middleBossRotationIndex = 0;
					}

					decimal middleEnemyMoney = enemyMaxLife * (decimal)moneyRate * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_MONEY_UP);
					if (!ExecAdMoneyManagerScript.IsFinish())
					{
						middleEnemyMoney *= (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ADD_MONEY_UP);
					}

					for (int i = 0; i < middleCreateMoneyNum; i++)
					{
						ScriptManager.gameManagerScript.CreateMoneyObj(middleEnemyMoney / middleCreateMoneyNum, false);
					}

					// Keeps the boss life before HP reduction, so the life chain grows by 1.25 per
					// middle boss: 5 becomes 6.25, then 7.8125.
					formerBossLife = defaultEnemyLife;

					isBossButton = false;
					ScriptManager.gameManagerScript.AddPoint((long)((middleBossBasePoint + (stageLv + 1) * commonPointRateA + (stageLv + 1) * middleBossPointRateA) * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_POINT_UP)));
					ScriptManager.soundManagerScript.PlayBGM(SoundManager.BGM.BOSS_JIN, false);

					for (int i = 0; i < 15; i++)
					{
						GameObject bloodEffectData = Instantiate(bloodEffectPrefab);
						bloodEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					}
					
					break;
				case ENEMY_TYPE.GREAT_BOSS:
					if (!greatBossInfo[greatBossRotationIndex].isTokyo)
					{
						osakaBgRotationIndex++;
						if (osakaBgRotationIndex >= osakaBgSprite.Length)
						{
							osakaBgRotationIndex = 0;
						}
					}
					greatBossCount = 0;
					greatBossRotationIndex++;
					if (greatBossInfo.Length <= greatBossRotationIndex)
					{
						greatBossRotationIndex = 0;
					}
					snsBossCount++;
					decimal greatEnemyMoney = enemyMaxLife * (decimal)moneyRate * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_MONEY_UP);
					if (!ExecAdMoneyManagerScript.IsFinish())
					{
						greatEnemyMoney *= (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ADD_MONEY_UP);
					}

					for (int i = 0; i < greatCreateMoneyNum; i++)
					{
						ScriptManager.gameManagerScript.CreateMoneyObj(greatEnemyMoney / greatCreateMoneyNum, false);
					}
					// Below the final stage, a drop happens once the kill counter reaches the max,
					// using the first tier whose step is at or below stageLv. The counter resets
					// only when a tier matches.
					bossDiaCreateCount++;
					if (stageLv < stageLvMax - 1)
					{
						if (bossDiaCreateCount >= bossDiaCreateCountMax)
						{
							for (int i = 0; i < bossDiaCreateInfo.Length; i++)
							{
								if (bossDiaCreateInfo[i].createBossDiaStep <= stageLv)
								{
									for (int j = 0; j < bossDiaCreateInfo[i].createBossDiaNum; j++)
									{
										ScriptManager.gameManagerScript.CreateDiamondObj();
									}
									bossDiaCreateCount = 0;
									break;
								}
							}
						}
					}
					else {

						// The final stage drops the fourth entry's count once, then sets the flag.
						if (!isStageMaxBoss)
						{
							for (int j = 0; j < bossDiaCreateInfo[3].createBossDiaNum; j++)
							{
								ScriptManager.gameManagerScript.CreateDiamondObj();
							}
							isStageMaxBoss = true;
						}

						bossDiaCreateCount = 0;
					}
					formerBossLife = defaultEnemyLife;
					isBossButton = false;
					ScriptManager.gameManagerScript.AddPoint((long)((greatBossBasePoint + (stageLv + 1) * commonPointRateA + (stageLv + 1) * greateBossPointRateA) * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.BOSS_POINT_UP)));
					ScriptManager.soundManagerScript.PlayBGM(SoundManager.BGM.BOSS_JIN, false);

					for (int i = 0; i < 15; i++)
					{
						GameObject bloodEffectData = Instantiate(bloodEffectPrefab);
						bloodEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					}
					
					break;
			}

			// The clamp runs after the increment.
			enemyDefeatNum[(int)enemyName]++;
			if (enemyDefeatNum[(int)enemyName] >= int.MaxValue)
			{
				enemyDefeatNum[(int)enemyName] = int.MaxValue;
			}

			enemyPrefabData.GetComponent<Enemy>().OnIsDelete(false);
			Debug.Log("撃破");
			// stageLv cannot pass stageLvMax - 1. nowMaxStageLv keeps the highest stage reached.
			stageLv++;
			stageLv = Mathf.Clamp(stageLv, 0, stageLvMax - 1);
			if (stageLv > nowMaxStageLv)
			{
				nowMaxStageLv = stageLv;
			}

			if (stageLvMax <= stageLv)
			{
			}
			else {
				CreateBossSnsWindow();
			}
		}
	}

	/// <summary>
	/// Only tap damage counts hits and can set the tap damage record. A new record during a boss
	/// fight queues the SNS window.
	/// </summary>
	private void TapSubEnemyLife(decimal subLife)
	{
		enemyLife -= subLife;
		enemyDamageCount++;

		if (subLife > charaManagerScript.GetNowTapDamageRecord())
		{
			charaManagerScript.SetNowTapDamageRecord(subLife);
			if (enemyType == ENEMY_TYPE.GREAT_BOSS || enemyType == ENEMY_TYPE.MIDDLE_BOSS)
			{
				isBossTweetCreate = true;
			}
		}

		// bossDamageNum counts only great boss hits. A first-hit kill with damage at least the
		// full life also queues the window.
		if (enemyType == ENEMY_TYPE.GREAT_BOSS)
		{
			bossDamageNum++;

			if (enemyLife <= 0)
			{
				if (bossDamageNum == 1 && enemyMaxLife <= subLife)
				{
					isBossTweetCreate = true;
				}
				bossDamageNum = 0;
			}
		}
	}

	public int GetEnemyDefeatCount()
	{
		return enemyDefeatCount;
	}

	public void SubEnemyDefeatCount()
	{
		enemyDefeatCount--;
	}

	/// <summary>
	/// Ally damage skips the hit counter and the record, so ally kills never count as one-hit
	/// kills.
	/// </summary>
	public void NakamaSubEnemyLife(decimal subLife)
	{
		if (enemyPrefabData.GetComponent<Enemy>().GetIsDelete())
		{
			return;
		}
		enemyLife -= subLife;

		if (enemyType == ENEMY_TYPE.GREAT_BOSS || enemyType == ENEMY_TYPE.MIDDLE_BOSS)
		{

			if (enemyLife <= 0)
			{
				bossDamageNum = 0;
			}
		}
		DefeatEnemy();
	}

	/// <summary>
	/// After snsBossTiming great boss kills, the review window shows until OnIsReview is called,
	/// then the SNS window, and the counter resets. Otherwise a queued tweet flag gets a 40% chance
	/// per defeat.
	/// </summary>
	public void CreateBossSnsWindow()
	{
		if (snsBossCount >= snsBossTiming)
		{

			if (!isReview)
			{
				GameObject reviewWindowData = Instantiate(reviewWindowPrefab);
				reviewWindowData.transform.SetParent(GameObject.Find("Canvas").transform, false);
			}
			else
			{
				GameObject snsBossWindowData = Instantiate(snsBossWindowPrefab);
				snsBossWindowData.transform.SetParent(GameObject.Find("Canvas").transform, false);
			}
			snsBossCount = 0;
		}
		else
		{
			if (isBossTweetCreate)
			{
				if (UnityEngine.Random.Range(0, 100) < 40)
				{
					GameObject snsBossWindowData = Instantiate(snsBossWindowPrefab);
					snsBossWindowData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					isBossTweetCreate = false;
				}
			}
		}
	}

	public void OnIsReview()
	{
		isReview = true;
	}

	public bool GetIsStageLvMax()
	{
		if (stageLv >= stageLvMax)
		{

			return true;
		}
		return false;
	}

	public void CreateEnemy(bool isEffect = true)
	{
		// Only one enemy exists at a time, so creation waits for the old object to be gone.
		if (enemyPrefabData != null)
		{
			return;
		}
		//止まると時間が戻るけどしょうがないかな？
		bossTimeCount = 0f;
		isAdsWindow = false;
		// At the last stage a great boss is forced, without the BOSS BGM call.
		if (stageLv== stageLvMax - 1)
		{
			Debug.Log("最後の敵強制的におおボス");
			CreateGreatBoss();
		}
		else if (enemyDefeatCount >= ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN))
		{
			if (greatBossCount >= 9)
			{
				Debug.Log("大ボス");
				CreateGreatBoss();
				ScriptManager.soundManagerScript.PlayBGM(SoundManager.BGM.BOSS, true);
			}
			else {
				Debug.Log("中ボス");
				CreateMiddleBoss();
				ScriptManager.soundManagerScript.PlayBGM(SoundManager.BGM.BOSS, true);
			}
			enemyDefeatCount = 0;
		}
		else {
			Debug.Log("ザコ的");
			if (isEffect)
			{
				CreateNormalEnemy(true);
			}
			else {
				CreateNormalEnemy(false);
			}
			
		}
	}

	/// <summary>
	/// The scale, type, name and Enemy.Init all come from the rotation index. Life is
	/// formerBossLife * 1.25 * ENEMY_HP_DOWN, capped at greateBossHpMax.
	/// </summary>
	private void CreateMiddleBoss()
	{
		enemyPrefabData = Instantiate(middleBossPrefab[middleBossRotationIndex]);
		enemyPrefabData.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
		enemyType = ENEMY_TYPE.MIDDLE_BOSS;
		isBossButton = true;
		enemyName = middleBossInfo[middleBossRotationIndex].enemyName;
		enemyPrefabData.GetComponent<Enemy>().Init(middleBossInfo[middleBossRotationIndex].enemyName);

		defaultEnemyLife = formerBossLife * (decimal)middleBossLifeRate;
		enemyLife = (formerBossLife * (decimal)middleBossLifeRate) * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ENEMY_HP_DOWN);
		if (enemyLife > greateBossHpMax)
		{
			enemyLife = greateBossHpMax;
		}
		enemyMaxLife = enemyLife;

		GameObject bossLogoData = Instantiate(bossStageEffectPrefab);
		bossLogoData.transform.SetParent(GameObject.Find("Canvas").transform, false);

		Debug.Log("enemyLife===" + enemyLife);
	}

	/// <summary>
	/// Same as the middle boss with greatBossLifeRate and scale 1.5. With formerBossLife 10, the
	/// life is 15 before HP reduction.
	/// </summary>
	private void CreateGreatBoss()
	{
		enemyPrefabData = Instantiate(greatBossPrefab[greatBossRotationIndex]);

		enemyPrefabData.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		enemyType = ENEMY_TYPE.GREAT_BOSS;
		isBossButton = true;
		enemyName = greatBossInfo[greatBossRotationIndex].enemyName;
		enemyPrefabData.GetComponent<Enemy>().Init(greatBossInfo[greatBossRotationIndex].enemyName);
		defaultEnemyLife = formerBossLife * (decimal)greatBossLifeRate;
		enemyLife = (formerBossLife * (decimal)greatBossLifeRate) * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ENEMY_HP_DOWN);
		if (enemyLife > greateBossHpMax)
		{
			enemyLife = greateBossHpMax;
		}
		enemyMaxLife = enemyLife;

		GameObject bossLogoData = Instantiate(bossStageEffectPrefab);
		bossLogoData.transform.SetParent(GameObject.Find("Canvas").transform, false);

		Debug.Log("enemyLife===" + enemyLife);
	}

	/// <summary>
	/// The background follows the upcoming boss: great boss info when greatBossCount is 9 or more,
	/// otherwise middle boss info. Its tokyoBgIndex reads all five tokyo sprite arrays and
	/// tokyoBgName at once.
	/// </summary>
	private void SetBg(bool isEffect = true)
	{
		if (greatBossCount >= 9)
		{
			if (greatBossInfo[greatBossRotationIndex].isTokyo)
			{
				bgSpriteRender.sprite = tokyoBgSprite[greatBossInfo[greatBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart1.sprite = tokyoBgSpritePart1[greatBossInfo[greatBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart2.sprite = tokyoBgSpritePart2[greatBossInfo[greatBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart3.sprite = tokyoBgSpritePart3[greatBossInfo[greatBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart4.sprite = tokyoBgSpritePart4[greatBossInfo[greatBossRotationIndex].tokyoBgIndex];

				if (isEffect)
				{
					GameObject stageEffectData = Instantiate(stageEffectPrefab);
					stageEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					stageEffectData.transform.FindChild("UI_effect_stage02").GetComponent<StageTitleMove>().SetText(tokyoBgName[greatBossInfo[greatBossRotationIndex].tokyoBgIndex]);

				}
			}
			else
			{
				bgSpriteRender.sprite = osakaBgSprite[osakaBgRotationIndex];
				Debug.Log("osakaBgRotationIndex=====" + osakaBgRotationIndex);
				bgSpriteRenderPart1.sprite = osakaBgSpritePart1[osakaBgRotationIndex];
				bgSpriteRenderPart2.sprite = osakaBgSpritePart2[osakaBgRotationIndex];
				bgSpriteRenderPart3.sprite = osakaBgSpritePart3[osakaBgRotationIndex];
				bgSpriteRenderPart4.sprite = osakaBgSpritePart4[osakaBgRotationIndex];

				if (isEffect)
				{
					GameObject stageEffectData = Instantiate(stageEffectPrefab);
					stageEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					stageEffectData.transform.FindChild("UI_effect_stage02").GetComponent<StageTitleMove>().SetText(osakaBgName[osakaBgRotationIndex]);
				}
			}
		}
		else
		{
			if (middleBossInfo[middleBossRotationIndex].isTokyo)
			{
				bgSpriteRender.sprite = tokyoBgSprite[middleBossInfo[middleBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart1.sprite = tokyoBgSpritePart1[middleBossInfo[middleBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart2.sprite = tokyoBgSpritePart2[middleBossInfo[middleBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart3.sprite = tokyoBgSpritePart3[middleBossInfo[middleBossRotationIndex].tokyoBgIndex];
				bgSpriteRenderPart4.sprite = tokyoBgSpritePart4[middleBossInfo[middleBossRotationIndex].tokyoBgIndex];

				if (isEffect)
				{
					GameObject stageEffectData = Instantiate(stageEffectPrefab);
					stageEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					stageEffectData.transform.FindChild("UI_effect_stage02").GetComponent<StageTitleMove>().SetText(tokyoBgName[middleBossInfo[middleBossRotationIndex].tokyoBgIndex]);

				}
			}
			else
			{
				bgSpriteRender.sprite = osakaBgSprite[osakaBgRotationIndex];
				Debug.Log("osakaBgRotationIndex=====" + osakaBgRotationIndex);
				bgSpriteRenderPart1.sprite = osakaBgSpritePart1[osakaBgRotationIndex];
				bgSpriteRenderPart2.sprite = osakaBgSpritePart2[osakaBgRotationIndex];
				bgSpriteRenderPart3.sprite = osakaBgSpritePart3[osakaBgRotationIndex];
				bgSpriteRenderPart4.sprite = osakaBgSpritePart4[osakaBgRotationIndex];

				if (isEffect)
				{
					GameObject stageEffectData = Instantiate(stageEffectPrefab);
					stageEffectData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					stageEffectData.transform.FindChild("UI_effect_stage02").GetComponent<StageTitleMove>().SetText(osakaBgName[osakaBgRotationIndex]);
				}
			}
		}
	}

	private void CreateNormalEnemy(bool isEffect = true)
	{
		if (enemyDefeatCount == 0)
		{
			// The background changes only on the first normal enemy of a cycle.
			SetBg(isEffect);
		}

		// The weighted pick needs Init, then the Adds, then Get. The drawn id maps to the array
		// index of the last entry with that id.
		ScriptManager.randomEntryScript.Init();
		EntryNormalEnemy();
		int getCharIndex = ScriptManager.randomEntryScript.Get();

		if (getCharIndex < 0)
		{
			Debug.Log("なにかがおかしい");
		}

		int getCharArrayIndex = -1;

		for (int i = 0; i < normalEnemyInfo.Length; i++)
		{
			if (normalEnemyInfo[i].id == getCharIndex)
			{
				getCharArrayIndex = i;
			}
		}

		if (getCharIndex < 0)
		{
			Debug.Log("なにかがおかしい");
		}

		// Before the tutorial key exists, the tutorial prefab is used with normalEnemyInfo[1] as
		// its info.
		if (PlayerPrefs.HasKey("tutorial"))
		{
			enemyPrefabData = Instantiate(normalEnemyPrefab[getCharArrayIndex]);
		}
		else {
			enemyPrefabData = Instantiate(tutorialEnemyPrefab);
			getCharArrayIndex = 1;
		}

		
		enemyType = ENEMY_TYPE.NORMAL;
		enemyName = normalEnemyInfo[getCharArrayIndex].enemyName;
		enemyPrefabData.GetComponent<Enemy>().Init(normalEnemyInfo[getCharArrayIndex].enemyName);
		enemyPrefabData.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		Debug.Log("生成された通常敵番号getCharIndex===" + getCharArrayIndex);
		if (stageLv == 0)
		{
			formerBossLife = (decimal)baseBossLife;
		}

		// Life is former * 0.5 + 1.5 / NORMAL_ENEMY_NUM_DOWN rate * defeats so far. With 5, 10 and
		// 4: 2.5 + 0.15 * 4 = 3.1, then times ENEMY_HP_DOWN.
		defaultEnemyLife = formerBossLife * (decimal)normalEnemyLifeRate + (decimal)normalEnemyPowerUpRate / (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN) * enemyDefeatCount;
		enemyLife = (formerBossLife * (decimal)normalEnemyLifeRate + (decimal)normalEnemyPowerUpRate / (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN) * enemyDefeatCount) * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ENEMY_HP_DOWN);
		if (enemyLife> greateBossHpMax)
		{
			enemyLife = greateBossHpMax;
		}
		enemyMaxLife = enemyLife;
	}

	/// <summary>
	/// The pool holds only normal enemies whose isTokyo matches the upcoming boss.
	/// </summary>
	private void EntryNormalEnemy()
	{
		for (int i = 0; i < normalEnemyInfo.Length; i++)
		{
			if (greatBossCount >= 9)
			{
				if (normalEnemyInfo[i].isTokyo == greatBossInfo[greatBossRotationIndex].isTokyo)
				{
					ScriptManager.randomEntryScript.Add(normalEnemyInfo[i].id, normalEnemyInfo[i].weight);
				}
			}
			else
			{
				if (normalEnemyInfo[i].isTokyo == middleBossInfo[middleBossRotationIndex].isTokyo)
				{
					ScriptManager.randomEntryScript.Add(normalEnemyInfo[i].id, normalEnemyInfo[i].weight);
				}
			}
		}
	}

	/// <summary>
	/// Candidates are alive, above level 0 and without a death flag. Passing true leaves out index
	/// 0.
	/// </summary>
	private void EntryDieChara(bool isReader = false)
	{
		if (!isReader)
		{
			for (int i = 0; i < charaManagerScript.GetCharaMax(); i++)
			{
				if (!charaManagerScript.GetIsDie(i) && charaManagerScript.GetCharaLv(i) > 0 && !charaManagerScript.GetDeathFlag(i))
				{
					ScriptManager.randomEntryScript.Add(i, charaManagerScript.GetDieWeight(i));
				}
			}
		}
		else
		{
			for (int i = 1; i < charaManagerScript.GetCharaMax(); i++)
			{
				if (!charaManagerScript.GetIsDie(i) && charaManagerScript.GetCharaLv(i) > 0 && !charaManagerScript.GetDeathFlag(i))
				{
					ScriptManager.randomEntryScript.Add(i, charaManagerScript.GetDieWeight(i));
				}
			}
		}
	}

	/// <summary>
	/// If index 0 is drawn, the immortal skill or being the last character ends the roll. Otherwise
	/// the draw is redone without index 0, so AddSuitCount never gets index 0 here.
	/// </summary>
	private void RandomDieChara()
	{
		ScriptManager.randomEntryScript.Init();
		EntryDieChara(false);
		int dieCharaIndex = ScriptManager.randomEntryScript.Get();

		if (dieCharaIndex < 0)
		{
			Debug.Log("なにかがおかしい");
		}

		if (dieCharaIndex == 0)
		{
			charaManagerScript.CreateDeathFlagBattleLog(dieCharaIndex);
			if (charaManagerScript.GetIsDeathSkill_IMMORTAL())
			{
				return;
			}
			if (charaManagerScript.GetNowCharaNum() == 1)
			{
				return;
			}
			ScriptManager.randomEntryScript.Init();
			EntryDieChara(true);
			dieCharaIndex = ScriptManager.randomEntryScript.Get();
			charaManagerScript.AddSuitCount(dieCharaIndex);
		}
		else
		{
			charaManagerScript.CreateDeathFlagBattleLog(dieCharaIndex);
			if (charaManagerScript.GetIsDeathSkill_IMMORTAL())
			{
				return;
			}
			charaManagerScript.AddSuitCount(dieCharaIndex);
		}
	}

	public int GetNowMaxStageLv()
	{
		return nowMaxStageLv;
	}

	public int GetEnemyDefeatNum(ENEMY_NAME enemyIndex)
	{
		return enemyDefeatNum[(int)enemyIndex];
	}

	public int GetOneKillNum()
	{
		return oneKillNum;
	}

	public ENEMY_TYPE GetEnemyType()
	{
		return enemyType;
	}

	public bool GetIsBossButton()
	{
		return isBossButton;
	}

	public ENEMY_NAME GetEnemyName()
	{
		return enemyName;
	}

	public decimal GetNowEnemyLife()
	{
		return enemyLife;
	}

	public decimal GetNowMaxEnemyLife()
	{
		return enemyMaxLife;
	}

	/// <summary>
	/// Estimates the first normal enemy's money of the cycle (zero defeats). It leaves out the
	/// special attack and ad multipliers. The local enemyLife hides the field.
	/// </summary>
	public decimal GetNormalEnemyMoney()
	{
		decimal enemyLife = (formerBossLife * (decimal)normalEnemyLifeRate + (decimal)normalEnemyPowerUpRate / (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN) * 0) * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.ENEMY_HP_DOWN);
		decimal normalEnemyMoney = enemyLife * (decimal)moneyRate * (decimal)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_MONEY_UP);
		return normalEnemyMoney;
	}

	/// <summary>
	/// Uses the same formula as the normal enemy points in DefeatEnemy.
	/// </summary>
	public long GetStopPoint()
	{
		return (long)((normalBasePoint + (stageLv + 1) * commonPointRateA + (stageLv + 1) * normalPointRateA) * ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_POINT_UP));
	}

	public void Save()
	{
		// Saving during a boss rolls the stage back first, so the saved stageLv is before the
		// boss.
		if (enemyType == ENEMY_TYPE.GREAT_BOSS || enemyType == ENEMY_TYPE.MIDDLE_BOSS)
		{
			ResetStage();
		}

		// Decimals and bools are stored as strings; Load reads the same keys back with
		// decimal.Parse and bool.Parse.
		PlayerPrefs.SetString("formerBossLife", formerBossLife.ToString());
		for (int i = 0; i < enemyDefeatNum.Length; i++)
		{
			PlayerPrefs.SetInt("enemyDefeatNum" + i, enemyDefeatNum[i]);
		}
		PlayerPrefs.SetInt("enemyDefeatCount", enemyDefeatCount);
		PlayerPrefs.SetInt("greatBossCount", greatBossCount);
		PlayerPrefs.SetInt("stageLv", stageLv);
		PlayerPrefs.SetInt("nowMaxStageLv", nowMaxStageLv);
		PlayerPrefs.SetInt("middleBossRotationIndex", middleBossRotationIndex);
		PlayerPrefs.SetInt("greatBossRotationIndex", greatBossRotationIndex);
		PlayerPrefs.SetFloat("bossTimeCount", bossTimeCount);

		for (int i = 0; i < isRandomAd.Length; i++)
		{
			PlayerPrefs.SetString("isRandomAd" + i, isRandomAd[i].ToString());
		}
		PlayerPrefs.SetInt("randomAdIndex", randomAdIndex);
		PlayerPrefs.SetInt("oneKillNum", oneKillNum);
		PlayerPrefs.SetInt("snsBossCount", snsBossCount);
		PlayerPrefs.SetString("isReview", isReview.ToString());
		PlayerPrefs.SetFloat("deathCheckCount", deathCheckCount);
		PlayerPrefs.SetString("isBossButton", isBossButton.ToString());
		PlayerPrefs.SetInt("bossDiaCreateCount", bossDiaCreateCount);
		PlayerPrefs.SetInt("osakaBgRotationIndex", osakaBgRotationIndex);
		PlayerPrefs.SetString("isStageMaxBoss", isStageMaxBoss.ToString());
	}

	public void Load()
	{
		// The formerBossLife key marks a full save; Load reads every other key without checking
		// it.
		if (PlayerPrefs.HasKey("formerBossLife"))
		{
			formerBossLife = decimal.Parse(PlayerPrefs.GetString("formerBossLife"));
			for (int i = 0; i < enemyDefeatNum.Length; i++)
			{
				enemyDefeatNum[i] = PlayerPrefs.GetInt("enemyDefeatNum" + i);
			}
			enemyDefeatCount = PlayerPrefs.GetInt("enemyDefeatCount");
			greatBossCount = PlayerPrefs.GetInt("greatBossCount");
			stageLv = PlayerPrefs.GetInt("stageLv");
			nowMaxStageLv = PlayerPrefs.GetInt("nowMaxStageLv");
			middleBossRotationIndex = PlayerPrefs.GetInt("middleBossRotationIndex");
			greatBossRotationIndex = PlayerPrefs.GetInt("greatBossRotationIndex");
			bossTimeCount = PlayerPrefs.GetFloat("bossTimeCount");

			for (int i = 0; i < isRandomAd.Length; i++)
			{
				isRandomAd[i] = bool.Parse(PlayerPrefs.GetString("isRandomAd" + i));
			}
			randomAdIndex = PlayerPrefs.GetInt("randomAdIndex");
			oneKillNum = PlayerPrefs.GetInt("oneKillNum");
			snsBossCount = PlayerPrefs.GetInt("snsBossCount");
			isReview = bool.Parse(PlayerPrefs.GetString("isReview"));
			deathCheckCount = PlayerPrefs.GetFloat("deathCheckCount");
			isBossButton = bool.Parse(PlayerPrefs.GetString("isBossButton"));
			bossDiaCreateCount = PlayerPrefs.GetInt("bossDiaCreateCount");
			osakaBgRotationIndex = PlayerPrefs.GetInt("osakaBgRotationIndex");
			isStageMaxBoss = bool.Parse(PlayerPrefs.GetString("isStageMaxBoss"));
		}
		else
		{
			InitRandomAd();
		}

		// No stage title effect. SetBg runs again because CreateNormalEnemy sets the background
		// only when the defeat count is zero.
		CreateEnemy(false);
		SetBg(false);
	}

	/// <summary>
	/// The values index enemyDefeatNum and its save keys, so existing entries must keep their
	/// order; at most 20 fit.
	/// </summary>
	public enum ENEMY_NAME
	{
		NURARIHYON,
		ONNA_NURARIHYON,
		AKUMA_NURARIHYON,
		TENGU,
		USHIONI,
		OHAGURO,
		IPPONDATARA,
		AMIKIRI,
		GAKI,
		WANYUDOU,
		EBOSHI,
		BOSS_ONI,
		TURUBEOTOSHI,
		NEGI,
		BIG_NEGI,
		YUBIWA,
		THIBI,
	}
	public enum ENEMY_TYPE
	{
		NORMAL,
		MIDDLE_BOSS,
		GREAT_BOSS,
	}

}
