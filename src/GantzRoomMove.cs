/*
 * Each frame this eases the object's local position toward a movePosition entry chosen by the
 * menu's STATE, using the menu's moveTime. The menu is looked up by the name
 * "GantzRoomMenu(Clone)", so it must exist when Start runs.
 */
using UnityEngine;

//#########################################################################
//
// ガンツルームのメニュー画面への移動処理をします。
//
//#########################################################################
public class GantzRoomMove : MonoBehaviour {

	private GantzRoomMenu gantzRoomMenuScript;
	private float moveSpeed;
	public Vector2[] movePosition;//移動させる位置。0ガンツルーム　1天聖　2武器　3蘇生
	private Vector2 goalPosition;//移動させる位置

	// Use this for initialization
	void Start () 
	{
		this.gantzRoomMenuScript 
			= GameObject.Find ("GantzRoomMenu(Clone)").GetComponent<GantzRoomMenu> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector2 tmpPosition = transform.localPosition;

		//状態によって位置を設定
		switch (this.gantzRoomMenuScript.GetState()) {

		case GantzRoomMenu.STATE.GANTZ_ROOM:
			goalPosition = movePosition [0];
			break;

		case GantzRoomMenu.STATE.TENSEI:
			goalPosition = movePosition [1];
			break;

		case GantzRoomMenu.STATE.WEAPON:

			goalPosition = movePosition [2];

			break;

		case GantzRoomMenu.STATE.REVIVAL:

			goalPosition = movePosition [3];
			break;
		}
		// The step is distance × deltaTime / moveTime, so each frame closes a fixed share of the
		// remaining gap. movePosition needs four entries.
		this.moveSpeed = Vector2.Distance(goalPosition, tmpPosition) / 
			this.gantzRoomMenuScript.GetMoveTime();
		Vector2 tempVec = goalPosition - tmpPosition;
		tempVec.Normalize ();
		tmpPosition += tempVec * this.moveSpeed * GameManager.deltaTime;

		transform.localPosition = tmpPosition;
	}
}
