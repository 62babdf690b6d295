using UnityEngine;

public class BackKeyButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void TapEnd()
	{
		GameObject.Find ("BackKeySystem").GetComponent<BackKey> ().TapAppliEnd ();
	}

	public void TapReturn()
	{
		// Destroy only takes effect at the end of the frame, so the sound call below still runs.
		Destroy (this.gameObject);
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_OK);
	}
}
