/*
 * Rising diamond pickup. On Awake it takes one diamond amount and marks it as waiting; after
 * moveTime it moves that amount into owned diamonds.
 */
using UnityEngine;

// ダイヤ。飛び終わったら所持ダイヤに加える
public class DiamondHorn : MonoBehaviour {

	public float moveTime = 0.6f;
	int diamond;
	float moveCount;

	void Awake () {
		diamond = ScriptManager.gameManagerScript.GetOneDiamond ();
		ScriptManager.gameManagerScript.AddwaitDia (diamond);
	}

	void Update () {
		transform.localPosition += new Vector3 (0, 300f, 0) * GameManager.deltaTime;
		moveCount += GameManager.deltaTime;
		if (moveCount >= moveTime) {
			// The amount leaves the waiting total in the same step as it enters owned diamonds.
			ScriptManager.gameManagerScript.AddwaitDia (-diamond);
			ScriptManager.gameManagerScript.AddNowDiamond (diamond);
			Destroy (gameObject);
		}
	}
}
