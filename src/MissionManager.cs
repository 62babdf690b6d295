/*
 * Tracks missions, each with a level that indexes its achieveNum targets and diamondNum rewards.
 * Current progress is read live from the manager that matches the mission type. A level can be
 * claimed when it is not at max and the current count reaches its target; AddLv then moves to the
 * next level. Only the levels are saved, by array position.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

	public enum MISSION_TYPE {
		OPEN_ICON,		// アイコンを開く(0番)
		TAP_NUM,
		TOTAL_POINT,
		TENSEI_NUM,
		AD_NUM,
		TWITTER_NUM,
		MAX_STAGE,
		ENEMY_DEFEAT,
		ONE_KILL,
		SPECIAL_ATTACK,
		GET_CHARA,
	}
	[System.Serializable]
	public class MissionInfo {
		public MISSION_TYPE missionType;
		public EnemyManager.ENEMY_NAME enemyName;	// ENEMY_DEFEATのとき
		public string infoText1;
		public string infoText2;
		/// <summary>
		/// Its length is the maximum level.
		/// </summary>
		public long[] achieveNum;		// レベルごとの目標
		/// <summary>
		/// Indexed by the same lv as achieveNum.
		/// </summary>
		public int[] diamondNum;		// レベルごとの報酬
		public int lv;
	}
	public MissionInfo[] missionInfo;

	public int GetMissionMax(){
		return missionInfo.Length;
	}

	// レベルの総数
	public int GetMissionNumMax(){
		int num = 0;
		for (int i = 0; i < missionInfo.Length; i++) {
			num += missionInfo [i].achieveNum.Length;
		}
		return num;
	}

	// 達成したレベルの総数
	public int GetAcquisitionNum(){
		int num = 0;
		for (int i = 0; i < missionInfo.Length; i++) {
			num += missionInfo [i].lv;
		}
		return num;
	}

	public bool GetIsLvMax(int id){
		// Levels run from 0 to Length; a lv equal to Length means every target is done.
		return missionInfo [id].lv >= missionInfo [id].achieveNum.Length;
	}

	public bool GetIsAcquisition(int id){
		// The max check runs first, so GetAchieveNum never indexes past the end of the array.
		return !GetIsLvMax (id) && GetNowNum (id) >= GetAchieveNum (id);
	}

	public string GetInfoText1(int id){
		return missionInfo [id].infoText1;
	}

	public string GetInfoText2(int id){
		return missionInfo [id].infoText2;
	}

	public int GetLv(int id){
		return missionInfo [id].lv;
	}

	public long GetAchieveNum(int id){
		// Valid only below max level; at max, lv equals the array length.
		return missionInfo [id].achieveNum [missionInfo [id].lv];
	}

	public int GetDiamondNum(int id){
		return missionInfo [id].diamondNum [missionInfo [id].lv];
	}

	public float GetMissionAttainment(int id){
		if (GetIsLvMax (id)) {
			return 1f;
		}
		// Not clamped: for example, 150 taps against a target of 100 gives 1.5.
		return (float)GetNowNum (id) / GetAchieveNum (id);
	}

	public void AddLv(int id){
		missionInfo [id].lv++;
	}

	// 今の数
	long GetNowNum(int id){
		switch (missionInfo [id].missionType) {
		case MISSION_TYPE.OPEN_ICON:
			// For OPEN_ICON the level is the icon number, so level 2 counts 1 if icon 2 is open
			// and 0 if not.
			return ScriptManager.iconManagerScript.GetIsOpenIcon (missionInfo [id].lv) ? 1 : 0;
		case MISSION_TYPE.TAP_NUM:
			return ScriptManager.gameManagerScript.GetTapNum ();
		case MISSION_TYPE.TOTAL_POINT:
			return ScriptManager.gameManagerScript.GetTotalPoint ();
		case MISSION_TYPE.TENSEI_NUM:
			return ScriptManager.gameManagerScript.GetTenseiNum ();
		case MISSION_TYPE.AD_NUM:
			return ScriptManager.gameManagerScript.GetSumAdNum ();
		case MISSION_TYPE.TWITTER_NUM:
			return ScriptManager.gameManagerScript.GetTwitterNum ();
		case MISSION_TYPE.MAX_STAGE:
			return ScriptManager.enemyManagerScript.GetNowMaxStageLv () + 1;	// 画面のステージ番号は1から
		case MISSION_TYPE.ENEMY_DEFEAT:
			return ScriptManager.enemyManagerScript.GetEnemyDefeatNum (missionInfo [id].enemyName);
		case MISSION_TYPE.ONE_KILL:
			return ScriptManager.enemyManagerScript.GetOneKillNum ();
		case MISSION_TYPE.SPECIAL_ATTACK:
			return ScriptManager.specialAttackManagerScript.GetSpecialAttackNum ();
		case MISSION_TYPE.GET_CHARA:
			return ScriptManager.charaManagerScript.GetIsGetNum ();
		}
		// Mission types not listed above count as zero.
		return 0;
	}

	public void Save(){
		for (int i = 0; i < missionInfo.Length; i++) {
			// Keys use the array position, so reordering missionInfo moves saved levels onto other
			// missions.
			PlayerPrefs.SetInt ("missionLv" + i, missionInfo [i].lv);
		}
	}

	public void Load(){
		for (int i = 0; i < missionInfo.Length; i++) {
			if (PlayerPrefs.HasKey ("missionLv" + i)) {
				missionInfo [i].lv = PlayerPrefs.GetInt ("missionLv" + i);
			}
		}
	}
}
