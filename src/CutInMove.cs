/*
 * Shows the cut-in sprite picked by Init's index and destroys itself after showTime seconds of
 * game time.
 */
using UnityEngine;
using UnityEngine.UI;

// カットイン。番号の画像を出して消える
public class CutInMove : MonoBehaviour {

	public Image image;
	public Sprite[] cutInSprite;
	public float showTime = 1.5f;
	float showCount;

	public void Init(int index){
		image.sprite = cutInSprite [index];
	}

	void Update () {
		showCount += GameManager.deltaTime;
		if (showCount >= showTime) {
			Destroy (gameObject);
		}
	}
}
