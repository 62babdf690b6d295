/*
 * Floating text that rises 60 units per second of game time and destroys itself after showTime.
 * SetPointText formats a point gain.
 */
using UnityEngine;
using UnityEngine.UI;

// 「足りません」や獲得ポイントの文字。上に流れて消える
public class NotBuyText : MonoBehaviour {

	public Text text;
	public float showTime = 1f;
	float showCount;

	public void SetPointText(string pointText){
		text.text = "+" + pointText + "点";
	}

	void Update () {
		transform.localPosition += new Vector3 (0, 60f, 0) * GameManager.deltaTime;
		showCount += GameManager.deltaTime;
		if (showCount >= showTime) {
			Destroy (gameObject);
		}
	}
}
