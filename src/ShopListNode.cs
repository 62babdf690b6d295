/*
 * Fills one shop row of up to three purchase slots from the shop manager and purchaser, and keeps
 * each slot's gray overlay in step with game state every frame. Init must run first. It derives
 * the slot ids from the row index, sets sprites and prices, and destroys empty slots and unneeded
 * detail buttons. It then calls Update once so the overlays are right before the first frame.
 * Update picks a rule by row index: ownership checks for rows 0, 3 and 4 upward, and diamond-cap
 * checks for rows 1 and 2. Tap handlers open detail windows on the Canvas or pass the slot id to
 * the Purchaser on the IAPManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopListNode : MonoBehaviour {
	/// <summary>
	/// Slot ids for this row, set by Init as bgId * 3 plus the slot offset, so row 2 owns ids 6, 7
	/// and 8.
	/// </summary>
	private int buttonId1;
	private int buttonId2;
	private int buttonId3;
	/// <summary>
	/// Row index from Init; Update branches on it to choose the gray-out rule.
	/// </summary>
	private int bgid;

	public Image bgImage;
	public Image buttonBg1;
	public Image buttonBg2;
	public Image buttonBg3;

	public GameObject detailButton1;
	public GameObject detailButton2;
	public GameObject detailButton3;
	public GameObject[] detailWindow;

	/// <summary>
	/// Overlays that Update enables when a slot can't be bought; enabled means grayed.
	/// </summary>
	public Image buttonGray1;
	public Image buttonGray2;
	public Image buttonGray3;

	public Text moneyText1;
	public Text moneyText2;
	public Text moneyText3;

	public void Init(int bgId) {
		bgid = bgId;
		buttonId1 = bgId * 3;
		buttonId2 = bgId * 3 + 1;
		buttonId3 = bgId * 3 + 2;
		bgImage.sprite = ScriptManager.shopManagerScript.GetBgSprite (bgId);
		buttonBg1.sprite = ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId1);
		// Slot 1 is always filled; only slots 2 and 3 are tested for a sprite.
		moneyText1.text = ScriptManager.purchaserScript.GetMoneyNum (buttonId1);
		if (!ScriptManager.shopManagerScript.GetIsDetail (buttonId1))
			Destroy (detailButton1);
		// A null sprite means this slot has no item, so the whole slot object is destroyed, and
		// rows 3 and 4 upward skip it in Update.
		if (ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId2) != null) {
			buttonBg2.sprite = ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId2);
			moneyText2.text = ScriptManager.purchaserScript.GetMoneyNum (buttonId2);
			if (!ScriptManager.shopManagerScript.GetIsDetail (buttonId2))
				Destroy (detailButton2);
		} else {
			Destroy (buttonBg2.gameObject);
		}
		if (ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId3) != null) {
			buttonBg3.sprite = ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId3);
			moneyText3.text = ScriptManager.purchaserScript.GetMoneyNum (buttonId3);
			if (!ScriptManager.shopManagerScript.GetIsDetail (buttonId3))
				Destroy (detailButton3);
		} else {
			Destroy (buttonBg3.gameObject);
		}
		// Runs the gray-out logic immediately so the overlays are correct before the first frame's
		// Update.
		Update ();
	}

	public void TapDetailIcon1 () {
		// Detail windows are indexed per slot as slot 1 to element 2, slot 2 to element 0 and slot
		// 3 to element 1, so reordering detailWindow changes which window each button opens.
		GameObject window = GameObject.Instantiate(detailWindow[2]);
		// Passing false to SetParent keeps the prefab's local layout rather than its world
		// position; an object named Canvas must exist.
		window.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	public void TapDetailIcon2 () {
		GameObject window = GameObject.Instantiate (detailWindow [0]);
		window.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	public void TapDetailIcon3 () {
		GameObject window = GameObject.Instantiate (detailWindow [1]);
		window.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	public void TapBuy1 () {
		// The Purchaser is looked up by object name on each tap and receives the slot id rather
		// than a product name.
		GameObject.Find ("IAPManager").GetComponent<Purchaser> ().BuyConsumable (buttonId1);
	}

	public void TapBuy2 () {
		GameObject.Find ("IAPManager").GetComponent<Purchaser> ().BuyConsumable (buttonId2);
	}

	public void TapBuy3 () {
		GameObject.Find ("IAPManager").GetComponent<Purchaser> ().BuyConsumable (buttonId3);
	}

	void Start () {
	}
	
	void Update () {
		// Rows 4 and up: a slot grays out if it is already bought, if its chara id matches
		// GetCharaId1 or GetCharaId2, or if the referenced item is already owned.
		if (bgid >= 4) {
			// Chara ids -1 and -2 are special entries checked against costume indexes 0 and 6
			// instead of a character purchase.
			if (ScriptManager.shopManagerScript.GetCharaId (buttonId1) == -1) {
				if (ScriptManager.shopManagerScript.GetIsBuy (buttonId1) ||
				    ScriptManager.shopManagerScript.GetCharaId (buttonId1) == ScriptManager.shopManagerScript.GetCharaId1 () ||
				    ScriptManager.shopManagerScript.GetCharaId (buttonId1) == ScriptManager.shopManagerScript.GetCharaId2 () ||
				    ScriptManager.charaManagerScript.GetIsBuyCostume (0)) {
					buttonGray1.enabled = true;
				} else {
					buttonGray1.enabled = false;
				}
			} else if (ScriptManager.shopManagerScript.GetCharaId (buttonId1) == -2) {
				if (ScriptManager.shopManagerScript.GetIsBuy (buttonId1) ||
				    ScriptManager.shopManagerScript.GetCharaId (buttonId1) == ScriptManager.shopManagerScript.GetCharaId1 () ||
				    ScriptManager.shopManagerScript.GetCharaId (buttonId1) == ScriptManager.shopManagerScript.GetCharaId2 () ||
				    ScriptManager.charaManagerScript.GetIsBuyCostume (6)) {
					buttonGray1.enabled = true;
				} else {
					buttonGray1.enabled = false;
				}
			} else {
				// Any other id is passed straight to the chara manager's GetIsBuy.
				if (ScriptManager.shopManagerScript.GetIsBuy (buttonId1) ||
				    ScriptManager.shopManagerScript.GetCharaId (buttonId1) == ScriptManager.shopManagerScript.GetCharaId1 () ||
				    ScriptManager.shopManagerScript.GetCharaId (buttonId1) == ScriptManager.shopManagerScript.GetCharaId2 () ||
				    ScriptManager.charaManagerScript.GetIsBuy (ScriptManager.shopManagerScript.GetCharaId (buttonId1))) {
					buttonGray1.enabled = true;
				} else {
					buttonGray1.enabled = false;
				}
			}
			// Slots whose sprite is null were destroyed in Init, so their overlays are not
			// touched.
			if (ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId2) != null) {
				if (ScriptManager.shopManagerScript.GetCharaId (buttonId2) == -1) {
					if (ScriptManager.shopManagerScript.GetIsBuy (buttonId2) ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId2) == ScriptManager.shopManagerScript.GetCharaId1 () ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId2) == ScriptManager.shopManagerScript.GetCharaId2 () ||
					    ScriptManager.charaManagerScript.GetIsBuyCostume (0)) {
						buttonGray2.enabled = true;
					} else {
						buttonGray2.enabled = false;
					}
				} else if (ScriptManager.shopManagerScript.GetCharaId (buttonId2) == -2) {
					if (ScriptManager.shopManagerScript.GetIsBuy (buttonId2) ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId2) == ScriptManager.shopManagerScript.GetCharaId1 () ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId2) == ScriptManager.shopManagerScript.GetCharaId2 () ||
					    ScriptManager.charaManagerScript.GetIsBuyCostume (6)) {
						buttonGray2.enabled = true;
					} else {
						buttonGray2.enabled = false;
					}
				} else {
					if (ScriptManager.shopManagerScript.GetIsBuy (buttonId2) ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId2) == ScriptManager.shopManagerScript.GetCharaId1 () ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId2) == ScriptManager.shopManagerScript.GetCharaId2 () ||
					    ScriptManager.charaManagerScript.GetIsBuy (ScriptManager.shopManagerScript.GetCharaId (buttonId2))) {
						buttonGray2.enabled = true;
					} else {
						buttonGray2.enabled = false;
					}
				}
			}
			if (ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId3) != null) {
				if (ScriptManager.shopManagerScript.GetCharaId (buttonId3) == -1) {
					if (ScriptManager.shopManagerScript.GetIsBuy (buttonId3) ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId3) == ScriptManager.shopManagerScript.GetCharaId1 () ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId3) == ScriptManager.shopManagerScript.GetCharaId2 () ||
					    ScriptManager.charaManagerScript.GetIsBuyCostume (0)) {
						buttonGray3.enabled = true;
					} else {
						buttonGray3.enabled = false;
					}
				} else if (ScriptManager.shopManagerScript.GetCharaId (buttonId3) == -2) {
					if (ScriptManager.shopManagerScript.GetIsBuy (buttonId3) ||
						ScriptManager.shopManagerScript.GetCharaId (buttonId3) == ScriptManager.shopManagerScript.GetCharaId1 () ||
						ScriptManager.shopManagerScript.GetCharaId (buttonId3) == ScriptManager.shopManagerScript.GetCharaId2 () ||
						ScriptManager.charaManagerScript.GetIsBuyCostume (6)) {
						buttonGray3.enabled = true;
					} else {
						buttonGray3.enabled = false;
					}
				} else {
					if (ScriptManager.shopManagerScript.GetIsBuy (buttonId3) ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId3) == ScriptManager.shopManagerScript.GetCharaId1 () ||
					    ScriptManager.shopManagerScript.GetCharaId (buttonId3) == ScriptManager.shopManagerScript.GetCharaId2 () ||
					    ScriptManager.charaManagerScript.GetIsBuy (ScriptManager.shopManagerScript.GetCharaId (buttonId3))) {
						buttonGray3.enabled = true;
					} else {
						buttonGray3.enabled = false;
					}
				}
			}
		} else if (bgid == 0) {
			// Row 0: slot 1 grays only on its own purchase, while slots 2 and 3 also gray when the
			// matching pickup character is bought or the character itself is owned.
			if (ScriptManager.shopManagerScript.GetIsBuy (buttonId1)) {
				buttonGray1.enabled = true;
			} else {
				buttonGray1.enabled = false;
			}
			if (ScriptManager.shopManagerScript.GetIsBuy (buttonId2) ||
			    ScriptManager.shopManagerScript.GetIsBuyPickupChara1 () ||
			    ScriptManager.charaManagerScript.GetIsBuy (ScriptManager.shopManagerScript.GetCharaId (buttonId2))) {
				buttonGray2.enabled = true;
			} else {
				buttonGray2.enabled = false;
			}
			if (ScriptManager.shopManagerScript.GetIsBuy (buttonId3) ||
			    ScriptManager.shopManagerScript.GetIsBuyPickupChara2 () ||
			    ScriptManager.charaManagerScript.GetIsBuy (ScriptManager.shopManagerScript.GetCharaId (buttonId3))) {
				buttonGray3.enabled = true;
			} else {
				buttonGray3.enabled = false;
			}
		} else if (bgid == 3) {
			// Row 3: each slot also grays when its character set is bought, using set indexes 11,
			// 9 and 10 for slots 1 to 3.
			if (ScriptManager.shopManagerScript.GetIsBuy (buttonId1) ||
				ScriptManager.shopManagerScript.GetIsBuyCharaSet (11)) {
				buttonGray1.enabled = true;
			} else {
				buttonGray1.enabled = false;
			}
			// The unbraced if governs the whole following if/else, so with no sprite the overlay
			// is left untouched.
			if (ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId2) != null)
			if (ScriptManager.shopManagerScript.GetIsBuy (buttonId2) ||
				ScriptManager.shopManagerScript.GetIsBuyCharaSet (9)) {
				buttonGray2.enabled = true;
			} else {
				buttonGray2.enabled = false;
			}
			if (ScriptManager.shopManagerScript.GetButtonBgSprite (buttonId3) != null)
			if (ScriptManager.shopManagerScript.GetIsBuy (buttonId3) ||
				ScriptManager.shopManagerScript.GetIsBuyCharaSet (10)) {
				buttonGray3.enabled = true;
			} else {
				buttonGray3.enabled = false;
			}
		} else if (bgid == 1) {
			// Rows 1 and 2 gray a slot when adding its amount would push diamonds past 99999: with
			// 99950 held, 99950 + 100 = 100050 grays slot 1, while with 98000 held, 98100 does
			// not.
			if (ScriptManager.gameManagerScript.GetNowDiamond () + 100 > 99999) {
				buttonGray1.enabled = true;
			} else {
				buttonGray1.enabled = false;
			}
			if (ScriptManager.gameManagerScript.GetNowDiamond () + 500 > 99999) {
				buttonGray2.enabled = true;
			} else {
				buttonGray2.enabled = false;
			}
			if (ScriptManager.gameManagerScript.GetNowDiamond () + 1200 > 99999) {
				buttonGray3.enabled = true;
			} else {
				buttonGray3.enabled = false;
			}
		} else if (bgid == 2) {
			// Same cap rule with larger amounts: at 90000 held, slots 1 (92700) and 2 (97000) stay
			// active, but slot 3 (103000) grays.
			if (ScriptManager.gameManagerScript.GetNowDiamond () + 2700 > 99999) {
				buttonGray1.enabled = true;
			} else {
				buttonGray1.enabled = false;
			}
			if (ScriptManager.gameManagerScript.GetNowDiamond () + 7000 > 99999) {
				buttonGray2.enabled = true;
			} else {
				buttonGray2.enabled = false;
			}
			if (ScriptManager.gameManagerScript.GetNowDiamond () + 13000 > 99999) {
				buttonGray3.enabled = true;
			} else {
				buttonGray3.enabled = false;
			}
		}
	}
}
