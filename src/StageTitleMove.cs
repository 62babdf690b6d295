/*
 * Shows a stage title, then after showTime of game time destroys the parent object, which removes
 * the whole effect.
 */
using UnityEngine;
using UnityEngine.UI;

// ステージ名の演出。時間がたったら演出ごと消える
public class StageTitleMove : MonoBehaviour {

	public Text text;
	public float showTime = 2f;
	float showCount;

	public void SetText(string setText){
		text.text = setText;
	}

	void Update () {
		showCount += GameManager.deltaTime;
		if (showCount >= showTime) {
			Destroy (transform.parent.gameObject);
		}
	}
}
