/*
 * Draws a row of enemy markers whose length follows the NORMAL_ENEMY_NUM_DOWN skill rate. Every
 * frame, Update removes surplus marker images from the end of the row and slides the group
 * sideways to match the shorter row. It then picks each remaining marker's sprite from the defeat
 * count and the current enemy type. The marker whose index equals the rate is the final slot and
 * gets its own sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyMarkGrp : MonoBehaviour {
	/// <summary>
	/// Horizontal shift per removed marker: the group moves right by this amount times the number
	/// of markers removed.
	/// </summary>
	private const float movePositionX = 12f;
	public Image[] enemyMarkImage;
	public Sprite[] markSprite;
	private Vector3 basePosition;
	void Start () {
		// The starting position is captured once, so Update always offsets from the original
		// position and the shift never accumulates across frames.
		basePosition = transform.localPosition;
	}
	void Update () {
		// Number of markers to drop from the ten. With a rate of 5, mark = 10 - 6 = 4, so images 9
		// down to 6 are destroyed and images 0 to 5 remain, the last of them being the final slot.
		int mark = 10 - (int)(ScriptManager.skillManagerScript.GetNakamaSkillRate (SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)+1);
		if (mark > 0) {
			Vector3 movePosition = basePosition + new Vector3 (movePositionX * mark,0,0);
			transform.localPosition = movePosition;
			for (int i = 9; i >= 0; i--) {
				if (enemyMarkImage [i] != null) {
					Destroy (enemyMarkImage [i].gameObject);
				}
				mark--;
				if (mark <= 0) {
					break;
				}
			}
		}
		// Sprite 0 goes to defeated slots and to every slot when the enemy is NORMAL. Otherwise
		// the current slot gets sprite 1 and slots still ahead get sprite 2. With rate 3, one
		// defeat and a non-NORMAL enemy, slot 0 gets sprite 0, slot 1 gets sprite 1 and slot 2
		// gets sprite 2.
		for(int i=0;i<ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN);i++){
			if (i < ScriptManager.enemyManagerScript.GetEnemyDefeatCount ()) {
				enemyMarkImage [i].sprite = markSprite [0];
				enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (17f, 17f);
			}else if(i == ScriptManager.enemyManagerScript.GetEnemyDefeatCount ()){
				if (ScriptManager.enemyManagerScript.GetEnemyType () == EnemyManager.ENEMY_TYPE.NORMAL) {
					enemyMarkImage [i].sprite = markSprite [0];
					enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (17f, 17f);
				} else {
					enemyMarkImage [i].sprite = markSprite [1];
					enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (17f,17f);
				}
			}else{
				if (ScriptManager.enemyManagerScript.GetEnemyType () == EnemyManager.ENEMY_TYPE.NORMAL) {
					enemyMarkImage [i].sprite = markSprite [0];
					enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (17f, 17f);
				} else {
					enemyMarkImage [i].sprite = markSprite [2];
					enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (17f, 17f);
				}
			}
		}
		// The final slot shows sprite 4 at 17×17 against a NORMAL enemy, otherwise sprite 3
		// enlarged to 24×24.
		if (ScriptManager.enemyManagerScript.GetEnemyType () == EnemyManager.ENEMY_TYPE.NORMAL) {
			enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].sprite = markSprite [4];
			enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (17f, 17f);
		}else{
			enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].sprite = markSprite [3];
			enemyMarkImage [(int)ScriptManager.skillManagerScript.GetNakamaSkillRate(SkillManager.SKILL_TYPE.NORMAL_ENEMY_NUM_DOWN)].rectTransform.sizeDelta = new Vector2 (24f,24f);
		}
	}
}
