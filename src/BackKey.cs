/*
 * On Android devices and in the Windows editor, pressing Escape closes the current window through
 * IconManager, then opens one BackKeyPanel under the Canvas. Nothing happens while a HelpManager
 * object exists. TapAppliEnd quits the application.
 */
using UnityEngine;

public class BackKey : MonoBehaviour {

	public GameObject backKeyPrefab;
	GameObject backKeyData;

	void Update () {
		{
			if (Application.platform == RuntimePlatform.Android) {
				if (Input.GetKeyDown (KeyCode.Escape)) {
					if (GameObject.Find ("HelpManager") != null) {
						return;
					}
							GameObject.Find ("IconManager").GetComponent<IconManager> ().DeleteWindow ();

							// The panel is created only when none exists. Once it is destroyed,
							// Unity makes this reference compare equal to null, so a later press
							// builds a fresh panel.
							if (backKeyData != null) {
								return;
							} else {
								backKeyData = Instantiate (backKeyPrefab);
								backKeyData.name = "BackKeyPanel";
								backKeyData.transform.SetParent (GameObject.Find ("Canvas").transform, false);
							}
				}

			}

			if (Application.platform == RuntimePlatform.WindowsEditor) {
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (GameObject.Find ("HelpManager") != null) {
							return;
						}
							GameObject.Find ("IconManager").GetComponent<IconManager> ().DeleteWindow ();

							if (backKeyData != null) {
								return;
							} else {
								backKeyData = Instantiate (backKeyPrefab);
								backKeyData.name = "BackKeyPanel";
								backKeyData.transform.SetParent (GameObject.Find ("Canvas").transform, false);
							}
				}
			}
		}
	}

	public void TapAppliEnd()
	{
		Application.Quit ();
	}
}
