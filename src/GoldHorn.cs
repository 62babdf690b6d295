/*
 * Rising money pickup. SetMoney marks the amount as waiting money; after moveTime it moves that
 * amount into owned money and destroys itself.
 */
using UnityEngine;

// お金。飛び終わったら所持金に加える
public class GoldHorn : MonoBehaviour {

	public float moveTime = 0.6f;
	decimal money;
	float moveCount;

	public void SetMoney(decimal setMoney){
		money = setMoney;
		ScriptManager.gameManagerScript.AddwaitMoney (money);
	}

	void Update () {
		transform.localPosition += new Vector3 (0, 300f, 0) * GameManager.deltaTime;
		moveCount += GameManager.deltaTime;
		if (moveCount >= moveTime) {
			ScriptManager.gameManagerScript.AddwaitMoney (-money);
			ScriptManager.gameManagerScript.AddNowMoney (money);
			Destroy (gameObject);
		}
	}
}
