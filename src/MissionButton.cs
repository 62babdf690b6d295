/*
 * Shows one mission row for the id given to Init. Update switches sprites, the gray overlay and
 * the new icon by whether the mission is acquired, and sets the slider from its attainment. Tap
 * spawns diamond objects, raises the mission level and calls Init again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour {
	private int id;
	public Image buttonGray;

	public Text infoText;
	public Text costText;
	public Slider slider;
	public Image fillImage;
	public Sprite[] graphSprite;
	public Image missionBg;
	public Sprite[] missionBgSprite;
	private MissionManager missionManagerScript;
	public Image newIcon;
	public Image completeImage;
	public void Init(int setId)
	{
		this.missionManagerScript = GameObject.Find ("MissionManager").GetComponent<MissionManager> ();
		
		this.id = setId;

		this.completeImage.enabled = false;

		// Update runs before the texts are set, so the sprites match the mission at once. It
		// relies on missionManagerScript, which is assigned just above.
		this.Update ();

		if (this.missionManagerScript.GetIsLvMax(this.id)) {

			this.infoText.text = "ーーーーー";
			this.costText.text = "";
			this.completeImage.enabled = true;

		} else {
			// Id 0 inserts the icon name for the current level. Other ids insert the achieve count
			// with group separators.
			if (id == 0) {//ガンツルームのアイコンみせるやつだけ
				this.infoText.text = this.missionManagerScript.GetInfoText1 (this.id)
				+ GameObject.Find ("IconManager").GetComponent<IconManager> ().GetIconName (this.missionManagerScript.GetLv (this.id))
				+ this.missionManagerScript.GetInfoText2 (this.id);
			} else {
				
				this.infoText.text = this.missionManagerScript.GetInfoText1 (this.id)
					+ this.missionManagerScript.GetAchieveNum (this.id).ToString("N0")
					+ this.missionManagerScript.GetInfoText2 (this.id);
			}
			// The cost is GetDiamondNum times GetOneDiamond, e.g. 3 × 10 shows "30".
			this.costText.text = (this.missionManagerScript.GetDiamondNum (this.id) * 
				GameObject.Find ("GameManager").GetComponent<GameManager> ().GetOneDiamond ()).ToString ();
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		//事前終了している場合はボタンに色をつける
		if (this.missionManagerScript.GetIsAcquisition (this.id)) {
			this.buttonGray.enabled = false;
			this.fillImage.sprite = this.graphSprite[1];
			this.missionBg.sprite = this.missionBgSprite[1];
			this.newIcon.enabled = true;
		} else {
			this.buttonGray.enabled = true;
			this.fillImage.sprite = this.graphSprite[0];
			this.missionBg.sprite = this.missionBgSprite[0];
			this.newIcon.enabled = false;
		}
		//グラフ
		this.slider.value = ScriptManager.missionManagerScript.GetMissionAttainment(this.id);
		this.slider.value = Mathf.Clamp (this.slider.value, 0f, 1f);
	}

	public void Tap()
	{
		// GetDiamondNum is read for the current level before AddLv raises it. Init then redraws
		// the row for the new level.
		for (int i = 0; i < this.missionManagerScript.GetDiamondNum (this.id); ++i) {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().CreateDiamondObj ();
		}
		this.missionManagerScript.AddLv (this.id);
		this.Init (this.id);
	}

	public void NoTap()
	{
		GameObject.Find ("GameManager").GetComponent<GameManager> ().CreateTarineText ();
	}

	public int GetId()
	{
		return this.id;
	}
}
