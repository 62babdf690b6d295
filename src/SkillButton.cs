/*
 * One row of the skill list. Init fills the name, icon, info, level and cost texts. Update sets
 * the button label and grey state every frame. Tap spends diamonds, raises the level, then
 * refreshes the row through Init.
 */
using UnityEngine;
using UnityEngine.UI;

// リーダーメニューの意思スキル
public class SkillButton : MonoBehaviour {

	int id;
	public Text nameText;
	public Text lvText;
	public Text costText;
	public Text infoText;
	public Text btnText;
	public Image skillIcon;
	public Image buttonGray;

	public void Init(int setId){
		id = setId;
		SkillManager skillManagerScript = ScriptManager.skillManagerScript;
		nameText.text = skillManagerScript.GetReaderSkillName (id);
		skillIcon.sprite = skillManagerScript.GetReaderSkillIconSprite (id);
		infoText.text = skillManagerScript.GetReaderInfoText (id);
		if (skillManagerScript.GetReaderSkillLv (id) >= skillManagerScript.GetReaderLvMax (id)) {
			lvText.text = "Lv.Max";
			costText.text = "ーーー";
		} else {
			lvText.text = "Lv." + skillManagerScript.GetReaderSkillLv (id);
			costText.text = skillManagerScript.GetReaderCost (id).ToString ("N0");
		}
		// Sets the button state at once, so the row is right before the next frame.
		Update ();
	}

	void Update () {
		SkillManager skillManagerScript = ScriptManager.skillManagerScript;
		CharaManager charaManagerScript = ScriptManager.charaManagerScript;
		int limitId = skillManagerScript.GetReaderLimitCharaId (id);
		if (skillManagerScript.GetReaderSkillLv (id) >= skillManagerScript.GetReaderLvMax (id)) {
			// A maxed skill keeps the level-up label but is always greyed.
			btnText.text = "レベルアップ";
			buttonGray.enabled = true;
		} else if (!skillManagerScript.GetReaderIsUnLock (id) && charaManagerScript.GetCharaLv (limitId) < skillManagerScript.GetReaderLimitCharaLv (id)) {
			btnText.text = charaManagerScript.GetCharaName (limitId) + "Lv" + skillManagerScript.GetReaderLimitCharaLv (id);
			buttonGray.enabled = true;
		} else {
			btnText.text = skillManagerScript.GetReaderIsUnLock (id) ? "レベルアップ" : "解除する";
			// Greyed exactly when owned diamonds are below the current cost.
			buttonGray.enabled = ScriptManager.gameManagerScript.GetNowDiamond () < skillManagerScript.GetReaderCost (id);
		}
	}

	// ダイヤでレベルアップ
	public void Tap(){
		// The cost is read before AddReaderSkillLv, so the price of the level being bought is the
		// one charged.
		ScriptManager.gameManagerScript.AddNowDiamond (-(long)ScriptManager.skillManagerScript.GetReaderCost (id));
		ScriptManager.skillManagerScript.AddReaderSkillLv (id);
		Init (id);
	}

	public void NoTap(){
		ScriptManager.gameManagerScript.CreateTarineText ();
	}
}
