/*
 * Builds and refreshes a detail panel for one party character: its portrait, name, level,
 * strength, weapon, and up to three skills with their level, cost, description and an unlock or
 * level-up button. Init must run first, because it caches the CharaManager, SkillManager and
 * GameManager and fills every static label. Update then re-evaluates the button overlays every
 * frame. In debug mode it checks only the level cap; otherwise UpdateSkillButton compares unlock
 * rules and diamonds. The tap handlers change game state through the managers and then call Init
 * again, so the whole panel is rebuilt from the new values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaDetailWindow : MonoBehaviour {

	/// <summary>
	/// Index of the shown character, set by Init and passed to every CharaManager query; Update and
	/// the tap handlers reuse it.
	/// </summary>
	int charaId;

	public Text skillNameText1;
	public Text skillNameText2;
	public Text skillNameText3;

	public Text skillLvText1;
	public Text skillLvText2;
	public Text skillLvText3;

	public Text costText1;
	public Text costText2;
	public Text costText3;

	public Image skillBg1;
	public Image skillBg2;
	public Image skillBg3;

	/// <summary>
	/// Skill background sprites, indexed by SkillManager.GetCategoryIndex, so it needs at least as
	/// many entries as there are categories.
	/// </summary>
	public Sprite[] bgSprite;

	public Image skillIcon1;
	public Image skillIcon2;
	public Image skillIcon3;

	public Image buttonGray1;
	public Image buttonGray2;
	public Image buttonGray3;

	public Image buttonImage1;
	public Image buttonImage2;
	public Image buttonImage3;

	public Text buttonText1;
	public Text buttonText2;
	public Text buttonText3;

	public GameObject skillGrp2;
	public GameObject skillGrp3;

	public Text skillInfoText1;
	public Text skillInfoText2;
	public Text skillInfoText3;

	public Text charaDetailText;
	public Text nameText;
	public Text charaLvText;
	public Text strText;

	public Text weaponText;
	public Text weaponStrText;

	public Image charaIconImage;
	public Image weaponIcon;

	/// <summary>
	/// These stay null until Init runs; Update reads them each frame, so Init must be called before
	/// the first Update.
	/// </summary>
	CharaManager charaManagerScript;
	SkillManager skillManagerScript;
	GameManager gameManagerScript;

	/// <summary>
	/// Element 1 is shown while a skill is still locked and element 0 once it is unlocked.
	/// </summary>
	public Sprite[] buttonSprite;

	public GameObject costumeChangeButton;

	public Image newIcon1;
	public Image newIcon2;
    public Image newIcon3;

	void Start() {

	}

	/// <summary>
	/// Fills skill slot 1 unconditionally, then slots 2 and 3 only while their groups still exist.
	/// It is also the refresh path after every purchase or costume toggle. It ends by calling
	/// Update so the buttons are correct on the same frame.
	/// </summary>
	public void Init(int setCharaId) {
		charaId = setCharaId;
		charaManagerScript = GameObject.Find ("CharaManager").GetComponent<CharaManager> ();
		skillManagerScript = GameObject.Find ("SkillManager").GetComponent<SkillManager> ();
		gameManagerScript = GameObject.Find ("GameManager").GetComponent<GameManager> ();

		skillNameText1.text = skillManagerScript.GetNakamaSkillName (charaManagerScript.GetSkillType1 (charaId));
		skillIcon1.sprite = skillManagerScript.GetNakamaSkillIcon (charaManagerScript.GetSkillType1 (charaId));
		skillLvText1.text = "Lv." + skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType1 (charaId));
		skillBg1.sprite = bgSprite [skillManagerScript.GetCategoryIndex (charaManagerScript.GetSkillType1 (charaId))];
		charaDetailText.text = charaManagerScript.GetCharaDetailText (charaId);
		nameText.text = charaManagerScript.GetCharaName (charaId);
		charaLvText.text = "Lv." + charaManagerScript.GetCharaLv (charaId);
        // "N0" adds group separators with no decimals, e.g. 1234567 shows as 1,234,567.
        strText.text = charaManagerScript.GetNakamaSumStr(charaId).ToString("N0") + "/ダメージ";
		skillInfoText1.text = skillManagerScript.GetNakamaInfoText (charaManagerScript.GetSkillType1 (charaId));
		weaponIcon.sprite = charaManagerScript.GetWeaponIconSprite (charaId);
		// Weapon levels 0 and 1 show the bare name; higher levels append one less than the level,
		// so level 3 reads as name+2.
		if(charaManagerScript.GetWeaponLv(charaId) == 0 || charaManagerScript.GetWeaponLv(charaId) == 1) {
			weaponText.text = charaManagerScript.GetWeaponName (charaId);
		}else{
			weaponText.text = charaManagerScript.GetWeaponName (charaId) + "+" + (charaManagerScript.GetWeaponLv (charaId)-1);
		}
		weaponStrText.text = charaManagerScript.GetWeaponStr (charaId,false).ToString("N0") + "/ダメージ";
		// Below the cap the cost is shown; at or above it the cost becomes dashes and the level
		// label is replaced with Lv.Max.
		if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType1 (charaId)) > skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType1 (charaId))) {
			costText1.text = skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType1 (charaId)).ToString("N0");
		} else {
			costText1.text = "ーーー";
			skillLvText1.text = "Lv.Max";
		}

		// DestroyImmediate makes skillGrp2 compare equal to null right away, so this block and the
		// skillGrp2 checks in Update and UpdateSkillButton skip the removed slot from then on,
		// including on later Init calls.
		if (skillGrp2 != null) {
			if (charaManagerScript.GetSkillType2 (charaId) == SkillManager.SKILL_TYPE.NONE) {
				DestroyImmediate (skillGrp2);
			} else {
				skillNameText2.text = skillManagerScript.GetNakamaSkillName (charaManagerScript.GetSkillType2 (charaId));
				skillIcon2.sprite = skillManagerScript.GetNakamaSkillIcon (charaManagerScript.GetSkillType2 (charaId));
				skillLvText2.text = "Lv." + skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType2 (charaId));
				skillBg2.sprite = bgSprite [skillManagerScript.GetCategoryIndex (charaManagerScript.GetSkillType2 (charaId))];
				skillInfoText2.text = skillManagerScript.GetNakamaInfoText (charaManagerScript.GetSkillType2 (charaId));
				if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType2 (charaId)) > skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType2 (charaId))) {
					costText2.text = skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType2 (charaId)).ToString("N0");
				} else {
					costText2.text = "ーーー";
					skillLvText2.text = "Lv.Max";
				}
			}
		}

		if (skillGrp3 != null) {
			if (charaManagerScript.GetSkillType3 (charaId) == SkillManager.SKILL_TYPE.NONE) {
				DestroyImmediate (skillGrp3);
			} else {
				skillNameText3.text = skillManagerScript.GetNakamaSkillName (charaManagerScript.GetSkillType3 (charaId));
				skillIcon3.sprite = skillManagerScript.GetNakamaSkillIcon (charaManagerScript.GetSkillType3 (charaId));
				skillLvText3.text = "Lv." + skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType3 (charaId));
				skillBg3.sprite = bgSprite [skillManagerScript.GetCategoryIndex (charaManagerScript.GetSkillType3 (charaId))];
				skillInfoText3.text = skillManagerScript.GetNakamaInfoText (charaManagerScript.GetSkillType3 (charaId));
				if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType3 (charaId)) > skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType3 (charaId))) {
					costText3.text = skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType3 (charaId)).ToString("N0");
				} else {
					costText3.text = "ーーー";
					skillLvText3.text = "Lv.Max";
				}
			}
		}

		charaIconImage.sprite = charaManagerScript.GetCharaIconSprite (charaId);
		// The costume button is removed when the costume has not been bought;
		// TapCostumeChangeButton is reachable only while it exists.
		if(charaManagerScript.GetIsBuyCostume(charaId) == false) {
			Destroy (costumeChangeButton);
		}

        // Running Update here sets the button overlays immediately instead of waiting for the next
        // frame.
        Update();
	}

	/// <summary>
	/// Runs every frame. The gray overlay images act as the disabled state: enabling one marks that
	/// button unavailable.
	/// </summary>
	void Update() {
		if (gameManagerScript.GetIsDebug ()) {
			if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType1 (charaId)) > skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType1 (charaId))) {
				buttonGray1.enabled = false;
			} else {
				buttonGray1.enabled = true;
			}

			if (skillGrp2 != null) {
				if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType2 (charaId)) > skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType2 (charaId))) {
					buttonGray2.enabled = false;
				} else {
					buttonGray2.enabled = true;
				}
			}

			if (skillGrp3 != null) {
				if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType3 (charaId)) > skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType3 (charaId))) {
					buttonGray3.enabled = false;
				} else {
					buttonGray3.enabled = true;
				}
			}
				
		} else {//本番用
			// The normal path: UpdateSkillButton sets sprite, text, overlay and new-icon for each
			// slot, then the block below may override them.
			UpdateSkillButton ();
			// A dead character, or one at level 0, has every existing button grayed and every
			// new-icon hidden, whatever UpdateSkillButton decided.
			if (charaManagerScript.GetIsDie (charaId) || charaManagerScript.GetCharaLv (charaId) == 0) {
				buttonGray1.enabled = true;
				if (buttonGray2 != null) {
					buttonGray2.enabled = true;
				}
				if (buttonGray3 != null) {
					buttonGray3.enabled = true;
				}
				newIcon1.enabled = false;
				if (newIcon2 != null) {
					newIcon2.enabled = false;
				}
				if (newIcon3 != null) {
					newIcon3.enabled = false;
				}
			}
		}
	}


	/// <summary>
	/// Slots 2 and 3 repeat the slot 1 logic, guarded by their groups still existing. A locked
	/// skill checks the level of the character named by GetNakamaLimitCharaId against the required
	/// level. An unlocked skill checks the level cap, then the diamond balance.
	/// </summary>
	void UpdateSkillButton() {
		//まずはスキル1から
		//スキルアンロック確認
		if (skillManagerScript.GetNakamaIsUnLock (charaManagerScript.GetSkillType1 (charaId)) == false) {
			//スキル解放の条件を満たしているか
			buttonImage1.sprite = buttonSprite [1];
			// Unlocking needs a different, specified character to reach a level. If that character
			// is level 4 and 5 is required, the else branch runs.
			if (charaManagerScript.GetCharaLv (skillManagerScript.GetNakamaLimitCharaId (charaManagerScript.GetSkillType1 (charaId))) >= skillManagerScript.GetNakamaLimitCharaLv (charaManagerScript.GetSkillType1 (charaId))) {
				buttonText1.text = "解除する";
				// With the requirement met, the button is active and the new-icon shows only when
				// the diamond balance covers the cost; otherwise both are off.
				if (gameManagerScript.GetNowDiamond () >= skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType1 (charaId))) {
					buttonGray1.enabled = false;
					newIcon1.enabled = true;
				} else {
					buttonGray1.enabled = true;
					newIcon1.enabled = false;
				}
			} else {
				// The label names the requirement as character name, "Lv" and the required level,
				// e.g. that character's name followed by Lv5.
				buttonText1.text = charaManagerScript.GetCharaName (skillManagerScript.GetNakamaLimitCharaId (charaManagerScript.GetSkillType1 (charaId))) + "Lv" + skillManagerScript.GetNakamaLimitCharaLv (charaManagerScript.GetSkillType1 (charaId));
				buttonGray1.enabled = true;
				newIcon1.enabled = false;
			}
		} else {

			buttonImage1.sprite = buttonSprite [0];

			newIcon1.enabled = false;
			buttonText1.text = "レベルアップ";
			// The cap check comes first, so a maxed skill stays grayed even when diamonds would
			// cover the cost.
			if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType1 (charaId)) <= skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType1 (charaId))) {
				buttonGray1.enabled = true;
			} else if (gameManagerScript.GetNowDiamond () >= skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType1 (charaId))) {
				buttonGray1.enabled = false;
			} else {
				buttonGray1.enabled = true;
			}
		}

		//続いてスキル2
		if (skillGrp2 != null) {
			//スキルアンロック確認
			if (skillManagerScript.GetNakamaIsUnLock (charaManagerScript.GetSkillType2 (charaId)) == false) {
				//スキル解放の条件を満たしているか
				buttonImage2.sprite = buttonSprite [1];
				// Same unlock requirement test as slot 1, applied to the second skill type.
				if (charaManagerScript.GetCharaLv (skillManagerScript.GetNakamaLimitCharaId (charaManagerScript.GetSkillType2 (charaId))) >= skillManagerScript.GetNakamaLimitCharaLv (charaManagerScript.GetSkillType2 (charaId))) {
					buttonText2.text = "解除する";
					if (gameManagerScript.GetNowDiamond () >= skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType2 (charaId))) {
						buttonGray2.enabled = false;
						newIcon2.enabled = true;
					} else {
						buttonGray2.enabled = true;
						newIcon2.enabled = false;
					}
				} else {
					buttonText2.text = charaManagerScript.GetCharaName (skillManagerScript.GetNakamaLimitCharaId (charaManagerScript.GetSkillType2 (charaId))) + "Lv" + skillManagerScript.GetNakamaLimitCharaLv (charaManagerScript.GetSkillType2 (charaId));
					buttonGray2.enabled = true;
					newIcon2.enabled = false;
				}
			} else {

				buttonImage2.sprite = buttonSprite [0];

				buttonText2.text = "レベルアップ";
				newIcon2.enabled = false;
				if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType2 (charaId)) <= skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType2 (charaId))) {
					buttonGray2.enabled = true;
				} else if (gameManagerScript.GetNowDiamond () >= skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType2 (charaId))) {
					buttonGray2.enabled = false;
				} else {
					buttonGray2.enabled = true;
				}
			}
		}

		//最後にスキル3
		if (skillGrp3 != null) {
			//スキルアンロック確認
			if (skillManagerScript.GetNakamaIsUnLock (charaManagerScript.GetSkillType3 (charaId)) == false) {
				//スキル解放の条件を満たしているか
				buttonImage3.sprite = buttonSprite [1];
				// Same unlock requirement test as slot 1, applied to the third skill type.
				if (charaManagerScript.GetCharaLv (skillManagerScript.GetNakamaLimitCharaId (charaManagerScript.GetSkillType3 (charaId))) >= skillManagerScript.GetNakamaLimitCharaLv (charaManagerScript.GetSkillType3 (charaId))) {
					buttonText3.text = "解除する";
					if (gameManagerScript.GetNowDiamond () >= skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType3 (charaId))) {
						buttonGray3.enabled = false;
						newIcon3.enabled = true;
					} else {
						buttonGray3.enabled = true;
						newIcon3.enabled = false;
					}
				} else {
					buttonText3.text = charaManagerScript.GetCharaName (skillManagerScript.GetNakamaLimitCharaId (charaManagerScript.GetSkillType3 (charaId))) + "Lv" + skillManagerScript.GetNakamaLimitCharaLv (charaManagerScript.GetSkillType3 (charaId));
					buttonGray3.enabled = true;
					newIcon3.enabled = false;
				}
			} else {

				buttonImage3.sprite = buttonSprite [0];

				buttonText3.text = "レベルアップ";
				newIcon3.enabled = false;
				if (skillManagerScript.GetNakamaLvMax (charaManagerScript.GetSkillType3 (charaId)) <= skillManagerScript.GetNakamaSkillLv (charaManagerScript.GetSkillType3 (charaId))) {
					buttonGray3.enabled = true;
				} else if (gameManagerScript.GetNowDiamond () >= skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType3 (charaId))) {
					buttonGray3.enabled = false;
				} else {
					buttonGray3.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Closing goes through IconManager.DeleteWindow rather than destroying this object directly.
	/// </summary>
	public void TapCloseDetail() {
		GameObject.Find ("IconManager").GetComponent<IconManager> ().DeleteWindow ();
	}

	/// <summary>
	/// The cost is read before AddNakamaSkillLv runs, so the charge is whatever GetNakamaCost
	/// returns for the state shown on the button. It is negated as a long, so AddNowDiamond
	/// receives a deduction. The same call is used both to unlock and to level up.
	/// </summary>
	public void TapSkillButton1() {
		gameManagerScript.AddNowDiamond (-(long)skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType1 (charaId)));
		skillManagerScript.AddNakamaSkillLv (charaManagerScript.GetSkillType1 (charaId));

		// Re-running Init rebuilds every label from the new level and balance.
		Init (charaId);
	}
	public void TapSkillButton2() {
		gameManagerScript.AddNowDiamond (-(long)skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType2 (charaId)));
		skillManagerScript.AddNakamaSkillLv (charaManagerScript.GetSkillType2 (charaId));

		Init (charaId);
    }
	public void TapSkillButton3() {
		gameManagerScript.AddNowDiamond (-(long)skillManagerScript.GetNakamaCost (charaManagerScript.GetSkillType3 (charaId)));
		skillManagerScript.AddNakamaSkillLv (charaManagerScript.GetSkillType3 (charaId));

		Init (charaId);
    }

	public void NoTap() {
		GameObject.Find ("GameManager").GetComponent<GameManager> ().CreateTarineText ();
	}

	/// <summary>
	/// Flips the character's costume flag; Init then refreshes the portrait and NakamaMenuReset
	/// refreshes the party list before the button sound plays.
	/// </summary>
	public void TapCostumeChangeButton() {
		if (charaManagerScript.GetCostumeChange (charaId) == false) {
			charaManagerScript.SetCostumeChange (charaId, true);
		} else {
			charaManagerScript.SetCostumeChange (charaId, false);
		}

		Init (charaId);
		ScriptManager.iconManagerScript.NakamaMenuReset ();
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_SELECT);
	}
}
