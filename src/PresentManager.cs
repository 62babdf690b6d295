/*
 * Gives the reward for a finished ad. The stored presentType picks either several diamonds or a
 * timed money boost, then both ad counters go up. presentType is set in advance and saved.
 */
using UnityEngine;

// 広告を見たときのプレゼント
public class PresentManager : MonoBehaviour {

	public enum PRESENT_TYPE {
		DIAMOND,
		MONEY_UP,
	}
	PRESENT_TYPE presentType;

	public void SetPresentType(PRESENT_TYPE setType){
		presentType = setType;
	}

	// 広告を最後まで見た
	public void GetPresent(){
		switch (presentType) {
		case PRESENT_TYPE.DIAMOND:
			// The skill rate is cut to an int to get the count, so a rate of 3.7 creates 3
			// diamonds.
			for (int i = 0; i < (int)ScriptManager.skillManagerScript.GetNakamaSkillRate (SkillManager.SKILL_TYPE.ADD_DIAMOND_UP); i++) {
				ScriptManager.gameManagerScript.CreateDiamondObj ();
			}
			break;
		case PRESENT_TYPE.MONEY_UP:
			GameObject.Find ("AdMoneyExecManager").GetComponent<AttackExecManager> ().StartExec (0, ScriptManager.skillManagerScript.GetNakamaSkillRate (SkillManager.SKILL_TYPE.ADD_MONEY_TIME_UP));
			break;
		}
		ScriptManager.gameManagerScript.AddAdNumLimitCount ();
		ScriptManager.gameManagerScript.AddSumAdNum ();
	}

	public void Save(){
		PlayerPrefs.SetInt ("presentType", (int)presentType);
	}

	public void Load(){
		// A missing key reads as 0, which is DIAMOND.
		presentType = (PRESENT_TYPE)PlayerPrefs.GetInt ("presentType");
	}
}
