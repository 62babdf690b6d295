/*
 * Shows the upgraded weapon's name and sprite set by Init, then destroys itself after showTime
 * seconds of game time.
 */
using UnityEngine;
using UnityEngine.UI;

// 武器強化の演出
public class WeaponLvUpEffectGrp : MonoBehaviour {

	public Text weaponNameText;
	public Image weaponImage;
	public float showTime = 1.5f;
	float showCount;

	public void Init(string weaponName, Sprite weaponSprite){
		weaponNameText.text = weaponName;
		weaponImage.sprite = weaponSprite;
	}

	void Update () {
		showCount += GameManager.deltaTime;
		if (showCount >= showTime) {
			Destroy (gameObject);
		}
	}
}
