/*
 * Spawns the effectPrefab entry at index kind; each effect is destroyed after effectTime seconds,
 * except SKILL04, whose single instance stays until the next SKILL04 replaces it or StopEffect
 * destroys it.
 */
using UnityEngine;

public class effectManager : MonoBehaviour {

	public enum EFFECTLIST {
		TAP,
		RESTART,
		DEATH,
		HIT01,
		HIT02,
		HIT03,
		SKILL01,
		SKILL02,
		SKILL03,
		SKILL04,
		SKILL05,
	}
	public GameObject[] effectPrefab;	// EFFECTLISTの順
	public float effectTime = 2f;		// 消えるまで
	GameObject lastingEffect;			// SKILL04は効果が切れるまで残る

	public void CreateEffect(EFFECTLIST kind, Vector3 position, Vector3 rotation){
		// effectPrefab needs eleven entries, TAP at 0 to SKILL05 at 10, or the index is out of
		// range.
		GameObject effect = (GameObject)Instantiate (effectPrefab [(int)kind], position, Quaternion.Euler (rotation));
		if (kind == EFFECTLIST.SKILL04) {
			if (lastingEffect != null) {
				Destroy (lastingEffect);
			}
			lastingEffect = effect;
		} else {
			Destroy (effect, effectTime);
		}
	}

	void StopEffect(){
		if (lastingEffect != null) {
			Destroy (lastingEffect);
		}
	}
}
