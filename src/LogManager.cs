/*
 * Keeps the last 100 battle messages and their color slots in two parallel arrays. Each new
 * message rebuilds the log menu under LogGrp and moves BattleContent. The log is saved to and
 * loaded from PlayerPrefs as one numbered key per entry, plus the write position. GetLogText and
 * GetColor let the rebuilt menu read entries back by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogManager : MonoBehaviour {

	private int logIndex = 0;
	/// <summary>
	/// Fixed capacity of 100. logIndex counts filled slots until it reaches this length.
	/// </summary>
	private string[] logText = new string[100];
	private int[] colorIndex = new int[100];

	public Color[] logColor;

	public GameObject logMenuPrefab;

	public string specialAttackText1;
	public string specialAttackText2;
	// logColorの番号
	public static class LOG_COLOR {
		public const int NORMAL = 0;
		public const int GREEN = 1;
		public const int BLUE = 2;
		public const int RED = 3;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int GetLogTextMax(){
		return logText.Length;
	}

	public string GetLogText(int index){
		return logText[index];
	}

	/// <summary>
	/// Looks up a stored color slot, such as LOG_COLOR.RED, which is 3, in the inspector-set
	/// logColor array.
	/// </summary>
	public Color GetColor(int index){
		return logColor [colorIndex [index]];
	}

	public void CreateInformation(string setText, int colorIndex){
		SetLogText (setText, colorIndex);
	}

	void SetLogText(string setText, int setColorIndex){

		// When the log is full, entries 1 to 99 shift down to 0 to 98 and the new text goes to
		// slot 99. For example, at logIndex 100 the oldest message is dropped. logIndex stays at
		// 100, so every later call takes this branch.
		if (logIndex >= logText.Length) {
			string[] strData = new string[logText.Length - 1];
			int[] colorData = new int[logText.Length - 1];
			for (int r = 1; r < logText.Length; r++) {
				strData [r - 1] = logText [r];
				colorData [r - 1] = colorIndex [r];
			}
			for (int r = 1; r < logText.Length; r++) {
				logText [r - 1] = strData [r - 1];
				colorIndex [r - 1] = colorData [r - 1];
			}
			logText [logText.Length - 1] = setText;
			colorIndex [logText.Length - 1] = setColorIndex;
		} else {
			logText [logIndex] = setText;
			colorIndex [logIndex] = setColorIndex;
			logIndex++;
		}
			
		// The old menu is destroyed immediately, so the Find on this line and the new instance
		// never see two menus at once.
		DestroyImmediate (GameObject.Find ("BattleLogMenu(Clone)"));
		GameObject logMenu = GameObject.Instantiate (logMenuPrefab);
		logMenu.transform.SetParent (GameObject.Find ("LogGrp").transform, false);

		var battleContent = GameObject.Find ("BattleContent");

		Vector3 tempPos = battleContent.transform.localPosition;
		// Uses a fixed large y offset, not a computed one.
		tempPos.y = 100000;
		battleContent.transform.localPosition = tempPos;
	}

	public string GetStringSpecialAttackText(string damageText){
		return specialAttackText1+damageText+specialAttackText2;
	}

	public void Save()
	{

		for (int i = 0; i < logText.Length; i++) {
			// Stops at the first empty entry, so entries after a gap are never written.
			if (logText [i] != string.Empty) {
				PlayerPrefs.SetString ("logText" + i, logText [i]);
				PlayerPrefs.SetInt ("colorIndex" + i, colorIndex [i]);
			}else{
				break;
			}
		}

		PlayerPrefs.SetInt("logIndex", logIndex);

	}

	public void Load()
	{

		// An existing logText0 key means a saved log exists. Missing later text keys read back as
		// empty strings.
		if(PlayerPrefs.HasKey("logText0")){
			for (int i = 0; i < logText.Length; i++) {
				logText [i] = PlayerPrefs.GetString ("logText" + i);
				if (PlayerPrefs.HasKey ("colorIndex" + i)) {
					colorIndex [i] = PlayerPrefs.GetInt ("colorIndex" + i);
				}
			}
			DestroyImmediate (GameObject.Find ("BattleLogMenu(Clone)"));
			GameObject logMenu = GameObject.Instantiate (logMenuPrefab);
			logMenu.transform.SetParent (GameObject.Find ("LogGrp").transform, false);

			var battleContent = GameObject.Find ("BattleContent");
			Vector3 tempPos = battleContent.transform.localPosition;
			tempPos.y = 100000;
			battleContent.transform.localPosition = tempPos;
		}else{
			// With no save, every slot is set to empty so Save's stop test has something to match.
			for (int i = 0; i < logText.Length; i++) {
				logText [i] = string.Empty;
			}
		}

		if(PlayerPrefs.HasKey("logIndex")){
			logIndex = PlayerPrefs.GetInt("logIndex", logIndex);
		}

	}

}
