/*
 * Fills a scroll list at Start with one instantiated node per entry, chosen by iconType: party
 * characters, a leader header plus leader skills, missions, or shop items. Battle log lines are
 * appended separately when isBattleLog is set. Update keeps the mission completion label current.
 */
using UnityEngine;
using UnityEngine.UI;

public class Content : MonoBehaviour {

	public IconManager.ICON_TYPE iconType;

	public GameObject nodePrefab;
	public GameObject nodePrefab2;

	public bool isBattleLog;

	public Text text;

    void Start() {
		switch (iconType) {
		case IconManager.ICON_TYPE.NAKAMA:
			CharaManager charaManager = GameObject.Find ("CharaManager").GetComponent<CharaManager>();
			// Builds the list in ascending character id order, from 1 to GetCharaMax()-1. For each
			// id it scans every index and stops at the first match; the node gets the index, not
			// the id.
			for (int number = 1; number < charaManager.GetCharaMax (); number++) {
				for (int i = 0; i < charaManager.GetCharaMax (); i++) {
					if (GameObject.Find ("CharaManager").GetComponent<CharaManager> ().GetCharaId (i) == number) {
						GameObject node = GameObject.Instantiate (nodePrefab);
						node.transform.SetParent (this.transform, false);
						node.transform.FindChild ("Button").GetComponent<NakamaButton> ().Init (i);
						break;
					}
				}
			}
			break;

		case IconManager.ICON_TYPE.READER:
			// nodePrefab2 is a single header node initialised as a NakamaButton with index 0,
			// followed by one SkillButton node per leader skill.
			GameObject node2 = GameObject.Instantiate (nodePrefab2);
			node2.transform.SetParent (this.transform, false);
			node2.transform.FindChild ("Button").GetComponent<NakamaButton> ().Init (0);

			for(int i = 0;i<GameObject.Find ("SkillManager").GetComponent<SkillManager>().GetReaderSkillMax();i++) {
				GameObject node = GameObject.Instantiate (nodePrefab);
				node.transform.SetParent (this.transform, false);

				node.transform.FindChild ("Button").GetComponent<SkillButton> ().Init (i);
			}

			break;

		case IconManager.ICON_TYPE.MISSION:

			for(int i = 0;i<GameObject.Find ("MissionManager").GetComponent<MissionManager>().GetMissionMax();i++) {
				GameObject node = GameObject.Instantiate (nodePrefab);
				node.transform.SetParent (this.transform, false);

				node.transform.FindChild ("Button").GetComponent<MissionButton> ().Init (i);
			}

			break;

        case IconManager.ICON_TYPE.SHOP:

                for (int i = 0; i < ScriptManager.shopManagerScript.GetNodeMax(); i++)
                {
                    GameObject node = GameObject.Instantiate(nodePrefab);
                    // SetParent with false keeps the prefab's local layout instead of preserving
                    // its world position.
                    node.transform.SetParent(this.transform, false);

                    node.GetComponent<ShopListNode>().Init(i);
                }

            break;
		}

		// This runs independently of iconType, so log nodes are appended after any nodes created
		// above.
		if(isBattleLog == true) {
			LogManager logManager = GameObject.Find ("LogManager").GetComponent<LogManager> ();

			for (int i = 0; i < logManager.GetLogTextMax (); i++) {
				// The first empty log text ends the list; later slots are not read.
				if (logManager.GetLogText (i) == string.Empty) {
					break;
				}
				GameObject node = GameObject.Instantiate (nodePrefab);
				node.transform.SetParent (this.transform, false);
				node.GetComponent<BattleLogNode> ().Init (logManager.GetLogText (i), logManager.GetColor (i));
			}
		}
	}

	public void TapCloseButton() {
		GameObject.Find ("IconManager").GetComponent<IconManager> ().DeleteWindow ();
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_SELECT);
	}


	void Update() {
		switch (iconType) {
		case IconManager.ICON_TYPE.NAKAMA:
			break;

		case IconManager.ICON_TYPE.READER:
			break;

		case IconManager.ICON_TYPE.MISSION:
			// Casting to float avoids integer division, e.g. 7 of 20 missions gives 35.0％. If the
			// maximum is 0, float division yields infinity or NaN instead of throwing.
			text.text = "達成率："+((float)ScriptManager.missionManagerScript.GetAcquisitionNum()/ScriptManager.missionManagerScript.GetMissionNumMax()*100f).ToString("#0.0")+"％";

			break;
		}
	}
}
