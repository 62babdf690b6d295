/*
 * Handles a menu icon tap. If this icon's window is already open it closes it; otherwise it closes
 * any open window, records this icon's type in IconManager and opens its menu. That menu is either
 * a plain prefab or, for MAIN_ADS, a randomly chosen ad offer. After opening, the menu's scroll
 * content is moved back to the Y position IconManager keeps for that menu type.
 */
using UnityEngine;

public class Icon : MonoBehaviour {
	public IconManager.ICON_TYPE iconType;
	public GameObject menuPrefab;
	public IconManager iconManagerScript;
	public RandomEntry randomEntryScript;
	public int[] adWeight;
	[TextArea(1, 3)] public string adText_Dia;
	[TextArea(1, 3)] public string[] adText_Money;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonTap(){
		// Tapping the icon whose window is already open only closes that window. An open window is
		// deleted first unless the current type is CLOSE.
		if (iconType == iconManagerScript.GetNowIconType ()) {
			iconManagerScript.DeleteWindow ();
			ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_SELECT);
			return;
		}
		GameObject.Find ("CharaManager").GetComponent<CharaManager> ().SetCharaCostList ();
		if (iconManagerScript.GetNowIconType () != IconManager.ICON_TYPE.CLOSE) {
			iconManagerScript.DeleteWindow ();
		}
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_OK);
		iconManagerScript.SetNowIconType (iconType);
		if (iconType == IconManager.ICON_TYPE.MAIN_ADS) {
			SetMainAd ();
		} else {
			GameObject canvasobj = Instantiate (menuPrefab);  
			// PERFECT_POINT and STATUS menus go under Canvas; every other menu goes under MenuGrp.
			if (iconManagerScript.GetNowIconType () != IconManager.ICON_TYPE.PERFECT_POINT && iconManagerScript.GetNowIconType () != IconManager.ICON_TYPE.STATUS) {
				canvasobj.transform.SetParent (GameObject.Find ("MenuGrp").transform, false); 
			} else {
				canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false); 
			}
		}
		// Runs after the menu is instantiated, so the lookup can reach the new menu's Content
		// object. Types outside the four cases keep their current Y.
		if(GameObject.Find ("Content") != null){
			Vector3 scrollUpdate = GameObject.Find ("Content").transform.position;
			switch (iconType) {
			case IconManager.ICON_TYPE.NAKAMA:
				scrollUpdate.y = iconManagerScript.GetNakamaScrollPositionY ();
				break;
			case IconManager.ICON_TYPE.MISSION:
				scrollUpdate.y = iconManagerScript.GetMissionScrollPositionY ();
				break;
			case IconManager.ICON_TYPE.READER:
				scrollUpdate.y = iconManagerScript.GetReaderScrollPositionY ();
				break;
			case IconManager.ICON_TYPE.SHOP:
				scrollUpdate.y = iconManagerScript.GetShopScrollPositionY ();
				break;
			}
			GameObject.Find ("Content").transform.position = scrollUpdate;
		}
	}
	/// <summary>
	/// Reopens this icon's menu without the toggle check, the sound, closing a window or the
	/// MAIN_ADS branch.
	/// </summary>
	public void ResetContent(){
		iconManagerScript.SetNowIconType (iconType);
		GameObject canvasobj = Instantiate (menuPrefab);  
		if (iconManagerScript.GetNowIconType () != IconManager.ICON_TYPE.PERFECT_POINT && iconManagerScript.GetNowIconType () != IconManager.ICON_TYPE.STATUS) {
			canvasobj.transform.SetParent (GameObject.Find ("MenuGrp").transform, false); 
		} else {
			canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false); 
		}
		if(GameObject.Find ("Content") != null){
			Vector3 scrollUpdate = GameObject.Find ("Content").transform.position;
			switch (iconType) {
			case IconManager.ICON_TYPE.NAKAMA:
				scrollUpdate.y = iconManagerScript.GetNakamaScrollPositionY ();
				break;
			case IconManager.ICON_TYPE.MISSION:
				scrollUpdate.y = iconManagerScript.GetMissionScrollPositionY ();
				break;
			case IconManager.ICON_TYPE.READER:
				scrollUpdate.y = iconManagerScript.GetReaderScrollPositionY ();
				break;
			case IconManager.ICON_TYPE.SHOP:
				scrollUpdate.y = iconManagerScript.GetShopScrollPositionY ();
				break;
			}
			GameObject.Find ("Content").transform.position = scrollUpdate;
		}
	}
	/// <summary>
	/// Draws an index weighted by adWeight. Index 0 offers diamonds with adText_Dia. Any other
	/// index offers a money boost whose text is chosen by the ADD_MONEY_TIME_UP skill level, so
	/// adText_Money needs an entry for each reachable level.
	/// </summary>
	void SetMainAd(){
		randomEntryScript.Init();
		for (int i = 0; i < adWeight.Length; i++) {
			randomEntryScript.Add(i, adWeight[i]);
		}
		int selectNum = randomEntryScript.Get ();
		GameObject canvasobj = Instantiate (menuPrefab);  
		canvasobj.transform.SetParent (GameObject.Find ("MenuGrp").transform, false); 
		if (selectNum == 0) {
			GameObject.Find ("PresentManager").GetComponent<PresentManager> ().SetPresentType (PresentManager.PRESENT_TYPE.DIAMOND);
			canvasobj.transform.FindChild ("Text").GetComponent<SetText> ().InitText (adText_Dia);
		} else {
			GameObject.Find ("PresentManager").GetComponent<PresentManager> ().SetPresentType (PresentManager.PRESENT_TYPE.MONEY_UP);
			canvasobj.transform.FindChild ("Text").GetComponent<SetText> ().InitText (adText_Money[ScriptManager.skillManagerScript.GetNakamaSkillLv(SkillManager.SKILL_TYPE.ADD_MONEY_TIME_UP)]);
		}
	}
}
