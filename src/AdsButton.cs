/*
 * Handles the Yes and No buttons of the ad-offer windows. Yes plays a video whose completion
 * resets the boss or grants a present. No resets both the boss and the stage.
 */
using UnityEngine;

// AdsBossWindow / AdsMainWindow のボタン
public class AdsButton : MonoBehaviour {

	public bool isBoss;

	// 広告を見る
	public void TapYes(){
		if (isBoss) {
			// The window closes right away, before the video ends; ResetBoss runs only if the
			// video is watched to the end.
			ScriptManager.adManagerScript.ShowVideo (ScriptManager.enemyManagerScript.ResetBoss);
			EnemyManager.isAdsWindow = false;
			Destroy (transform.parent.gameObject);
		} else {
			ScriptManager.adManagerScript.ShowVideo (ScriptManager.presentManagerScript.GetPresent);
			ScriptManager.iconManagerScript.DeleteWindow ();
		}
	}

	// ボスに再挑戦しない
	public void TapNoBossBattle(){
		ScriptManager.enemyManagerScript.ResetBoss ();
		ScriptManager.enemyManagerScript.ResetStage ();
		EnemyManager.isAdsWindow = false;
		Destroy (transform.parent.gameObject);
	}
}
