using UnityEngine;
using UnityEngine.UI;

public class BattleLogNode : MonoBehaviour {

	public Text logText;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Shows one log entry with the given text and colour.
	/// </summary>
	public void Init(string setText, Color color){
		logText.text = setText;
		logText.color = color;
	}
}
