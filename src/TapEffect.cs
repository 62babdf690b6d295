/*
 * Animates a tap marker in one of two modes. A plain effect grows at an accelerating rate while
 * its alpha drops 3.5 per second, so an opaque image vanishes after about 0.29 seconds. An attack
 * effect instead flips through animSprite at animSpeed frames per second.
 */
using UnityEngine;
using UnityEngine.UI;

//タップした時に出るエフェクト、魔法ってわけじゃない
public class TapEffect : MonoBehaviour {
	public Image image;		// 表示する画像
	//大きくなってくスピード
	private float moveScaleSpeed = 0.3f;

	public bool isAttackEffect;

	public Sprite[] animSprite;
	private float animTime;
	public float animSpeed = 6f;

	private void Start(){
	}

	//大きくなって消えていく
	private void Update () {
		if(!isAttackEffect){
			
			//徐々に大きくなっていく
			transform.localScale += new Vector3(moveScaleSpeed,moveScaleSpeed,0) * GameManager.deltaTime;
			moveScaleSpeed += GameManager.deltaTime * 10;
			
			Color color = image.color;
			color.a -= 3.5f * GameManager.deltaTime;	//徐々に消えていく
			image.color=color;
			

			//透明になったら消す
			if(color.a < 0){
				Destroy (gameObject);
			}
		}else{
			// With animSpeed 6 and four sprites, the index is floor(t × 6), and the object is
			// removed after about 0.67 seconds.
			float tap = animTime * animSpeed;

			//終わったら削除
			if(tap >= animSprite.Length){
				Destroy(gameObject);
				return;
			}
			
			image.sprite = animSprite[(int)tap];

			animTime += GameManager.deltaTime;
		}
	}
}
