/*
 * Opens the purchase-log menu on tap and adds one text row per stored PlayerPrefs entry, scanning
 * buyLog999 down to buyLog0 so higher indexes come first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopLogButton : MonoBehaviour {
	public GameObject logMenuPrefab;
	[SerializeField] private RectTransform prefab;

	/// <summary>
	/// Until this moment only the log text is shown; after it, each row also appends its IAPTerm
	/// entry.
	/// </summary>
	DateTime showTermTime = new DateTime (2016, 11, 21, 0, 0, 0);

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void Tap () {
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_SELECT);
		GameObject menuObject = GameObject.Instantiate (logMenuPrefab);
		menuObject.transform.SetParent (GameObject.Find("Canvas").transform, false);
		for (int i = 999; i >= 0; i--) {
			if (PlayerPrefs.HasKey ("buyLog" + i.ToString ())) {
				RectTransform item = Instantiate (prefab);
				// Missing indexes are skipped; rows attach to the object found by the name
				// Content.
				item.SetParent (GameObject.Find ("Content").transform, false);
				if (showTermTime.CompareTo (DateTime.Now) >= 0) {
					item.GetComponent<Text> ().text = PlayerPrefs.GetString ("buyLog" + i.ToString ());
				} else {
					item.GetComponent<Text> ().text = PlayerPrefs.GetString ("buyLog" + i.ToString ()) + PlayerPrefs.GetString ("IAPTerm" + i.ToString ());
				}
			}
		}
	}
}
