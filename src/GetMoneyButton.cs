/*
 * Shows the offline-money collect button whenever GameManager holds a pending enemy count, and on
 * tap pays out the reward that SetStopMoney stored here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetMoneyButton : MonoBehaviour {
	public Image image;
	public Image effect;
	decimal getMoney;
	long getPoint;
	public int createMoneyNum = 15;
	// Use this for initialization


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ScriptManager.gameManagerScript.GetMoneyEnemyNum () > 0) {
			image.enabled = true;
			effect.enabled = true;
		} else {
			image.enabled = false;
			effect.enabled = false;
		}
	}
	public void SetGetMoney(decimal setMoney){
		getMoney = setMoney;
	}
	public void SetGetPoint(long setPoint){
		getPoint = setPoint;
	}
	public void Tap(){
		// Splits getMoney across createMoneyNum coins, so 300 becomes 15 coins of 20. Grants at
		// least 1 point, then clears the count so Update hides the button.
		for (int i = 0; i < createMoneyNum; i++) {
			ScriptManager.gameManagerScript.CreateMoneyObj (getMoney / createMoneyNum, true);
		}
		if (getPoint <= 0) {
			getPoint = 1;
		}
		ScriptManager.gameManagerScript.AddPoint (getPoint);
		ScriptManager.gameManagerScript.ResetMoneyEnemyNum ();
	}
}
