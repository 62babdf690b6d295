/*
 * First-run tutorial that moves through stateText on each tap. It waits at step 2 until
 * OnIsDefault moves it on, and records completion in PlayerPrefs after the last step.
 */
using UnityEngine;
using UnityEngine.UI;

// チュートリアル。初回だけ
public class HelpManager : MonoBehaviour {

	public Text helpText;
	public string[] stateText;	// 段階ごとの説明
	int stateNum;				// 2:敵をタップできる

	void Awake () {
		if (PlayerPrefs.HasKey ("tutorial")) {
			Destroy (gameObject);
		}
	}

	void Update () {
		helpText.text = stateText [stateNum];
	}

	public int GetStateNum(){
		return stateNum;
	}

	// 次の説明へ
	public void TapNext(){
		if (stateNum == 2) {
			return;
		}
		// With four texts, a tap on step 3 saves the tutorial flag and closes the tutorial.
		if (stateNum >= stateText.Length - 1) {
			PlayerPrefs.SetInt ("tutorial", 1);
			Destroy (gameObject);
			return;
		}
		stateNum++;
	}

	// 敵がいなくなった
	public void OnIsDefault(){
		if (stateNum == 2) {
			stateNum++;
		}
	}
}
