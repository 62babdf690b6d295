/*
 * Turns a "new" badge on or off every frame. In leader mode, the badge shows when some locked
 * leader skill is affordable in diamonds and its required character has reached the required
 * level. Otherwise, it shows when some character with level 0 can be bought with current money, or
 * when a locked companion skill tied to a character can be unlocked. That unlock needs enough
 * diamonds, the required level and a character that is not dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainIconNewMark : MonoBehaviour {

	public bool isReader;
	public Image image;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (isReader) {

			bool flag = false;

			// The loop stops at the first qualifying skill, since one is enough to show the badge.
			for (int i = 0; i < ScriptManager.skillManagerScript.GetReaderSkillMax (); i++) {
				if(ScriptManager.skillManagerScript.GetReaderIsUnLock(i) == false){
					if(ScriptManager.skillManagerScript.GetReaderCost(i) <= ScriptManager.gameManagerScript.GetNowDiamond()
						&& ScriptManager.charaManagerScript.GetCharaLv(ScriptManager.skillManagerScript.GetReaderLimitCharaId(i)) >= ScriptManager.skillManagerScript.GetReaderLimitCharaLv(i)
					){
						flag = true;
						break;
					}
				}
			}
			image.enabled = flag;
		} else {

			bool flag = false;

			//ガチャで
			for (int k = 1; k < ScriptManager.charaManagerScript.GetCharaMax (); k++) {
				if (ScriptManager.charaManagerScript.GetCharaLv (k) == 0
					&& ScriptManager.charaManagerScript.GetBuyCostList (k) <= ScriptManager.gameManagerScript.GetNowMoney ()
				) {
					flag = true;
					break;
				}
			}

			//スキルで
			for(int k = 1;	k < ScriptManager.charaManagerScript.GetCharaMax();	k++){
				// Each character has up to three skill slots, checked in the same way. A slot
				// holding SKILL_TYPE.NONE is skipped.
				if (ScriptManager.charaManagerScript.GetSkillType1 (k) != SkillManager.SKILL_TYPE.NONE){
					if (ScriptManager.skillManagerScript.GetNakamaIsUnLock (ScriptManager.charaManagerScript.GetSkillType1 (k)) == false) {
						// The unlock needs three things at once: the required character's level is
						// at least the limit, the cost fits the current diamonds, and that
						// required character is not dead.
						if (ScriptManager.skillManagerScript.GetNakamaLimitCharaLv (ScriptManager.charaManagerScript.GetSkillType1 (k)) <= ScriptManager.charaManagerScript.GetCharaLv (ScriptManager.skillManagerScript.GetNakamaLimitCharaId (ScriptManager.charaManagerScript.GetSkillType1 (k))) &&
							ScriptManager.skillManagerScript.GetNakamaCost (ScriptManager.charaManagerScript.GetSkillType1 (k)) <= ScriptManager.gameManagerScript.GetNowDiamond () && ScriptManager.charaManagerScript.GetIsDie(ScriptManager.skillManagerScript.GetNakamaLimitCharaId(ScriptManager.charaManagerScript.GetSkillType1(k)))==false
						) {
							// This break leaves the whole k loop, so skill slots 2 and 3 and later
							// characters are not checked once a match is found.
							flag = true;
							break;
						}
					}
				}
				if (ScriptManager.charaManagerScript.GetSkillType2 (k) != SkillManager.SKILL_TYPE.NONE){
					if (ScriptManager.skillManagerScript.GetNakamaIsUnLock (ScriptManager.charaManagerScript.GetSkillType2 (k)) == false) {
						if (ScriptManager.skillManagerScript.GetNakamaLimitCharaLv (ScriptManager.charaManagerScript.GetSkillType2 (k)) <= ScriptManager.charaManagerScript.GetCharaLv (ScriptManager.skillManagerScript.GetNakamaLimitCharaId (ScriptManager.charaManagerScript.GetSkillType2 (k))) &&
							ScriptManager.skillManagerScript.GetNakamaCost (ScriptManager.charaManagerScript.GetSkillType2 (k)) <= ScriptManager.gameManagerScript.GetNowDiamond ()&& ScriptManager.charaManagerScript.GetIsDie(ScriptManager.skillManagerScript.GetNakamaLimitCharaId(ScriptManager.charaManagerScript.GetSkillType2(k)))==false
						) {
							flag = true;
							break;
						}
					}
				}
				if (ScriptManager.charaManagerScript.GetSkillType3 (k) != SkillManager.SKILL_TYPE.NONE){
					if (ScriptManager.skillManagerScript.GetNakamaIsUnLock (ScriptManager.charaManagerScript.GetSkillType3 (k)) == false) {
						if (ScriptManager.skillManagerScript.GetNakamaLimitCharaLv (ScriptManager.charaManagerScript.GetSkillType3 (k)) <= ScriptManager.charaManagerScript.GetCharaLv (ScriptManager.skillManagerScript.GetNakamaLimitCharaId (ScriptManager.charaManagerScript.GetSkillType3 (k))) &&
							ScriptManager.skillManagerScript.GetNakamaCost (ScriptManager.charaManagerScript.GetSkillType3 (k)) <= ScriptManager.gameManagerScript.GetNowDiamond ()&& ScriptManager.charaManagerScript.GetIsDie(ScriptManager.skillManagerScript.GetNakamaLimitCharaId(ScriptManager.charaManagerScript.GetSkillType3(k)))==false
						) {
							flag = true;
							break;
						}
					}
				}
			}


			// Set every frame, so the badge turns off again as soon as money, diamonds or unlock
			// states stop qualifying.
			image.enabled = flag;
		}
	}
}
