/*
 * Shows a countdown for the timed money, speed and power boosts. Each boost's label pair is hidden
 * once its exec manager reports finished. The three managers are looked up by name in Awake, and
 * Update runs right away there, so the labels are correct before the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogStatusText : MonoBehaviour {

	public Text moneyUpText1;
	public Text moneyUpTex2;
	public Text PowerUpText1;
	public Text PowerUpText2;
	public Text SpeedUpText1;
	public Text SpeedUpText2;


	private AttackExecManager adMoneyExecManager;
	private ExecManager shopSpeedManager;
	private ExecManager shopPowerManager;

	// Use this for initialization
	void Awake () {

		adMoneyExecManager = GameObject.Find ("AdMoneyExecManager").GetComponent<AttackExecManager> ();
		shopSpeedManager = GameObject.Find ("ShopOmakeSpeedExecManager").GetComponent<ExecManager> ();
		shopPowerManager = GameObject.Find ("ShopOmakeStrExecManager").GetComponent<ExecManager> ();

		// Fills the labels once before the first frame instead of leaving prefab text visible.
		Update ();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if(adMoneyExecManager.IsFinish()){
			moneyUpText1.enabled = false;
			moneyUpTex2.enabled = false;
		}else{
			moneyUpText1.enabled = true;
			moneyUpTex2.enabled = true;
			// The time left is the manager's total time minus its elapsed seconds, both read fresh
			// every frame.
			double remainingTime = adMoneyExecManager.GetTime () - adMoneyExecManager.GetElapseSec ();

			// At 60 seconds or more, shows whole minutes and the rest in seconds. For example, 125
			// gives minite 2 and 125 - 120 = 5, which shows as "02m05s". Fractional seconds stay
			// in the double's string form.
			if(remainingTime >= 60.0f){
				int minite = (int)(remainingTime) / 60;
				moneyUpTex2.text = 
					minite.ToString().PadLeft(2,'0') 
					+ "m" 
					+ (remainingTime - ((double)minite * 60)).ToString().PadLeft(2,'0') 
					+ "s";
			}else{
				moneyUpTex2.text = remainingTime.ToString().PadLeft(2,'0') + "s";
			}
		}

		if(shopSpeedManager.IsFinish()){
			SpeedUpText1.enabled = false;
			SpeedUpText2.enabled = false;
		}else{
			SpeedUpText1.enabled = true;
			SpeedUpText2.enabled = true;
			double remainingTime = shopSpeedManager.GetTime () - shopSpeedManager.GetElapseSec ();

			if(remainingTime >= 60.0f){
				int minite = (int)(remainingTime) / 60;
				SpeedUpText2.text = 
					minite.ToString().PadLeft(2,'0') 
					+ "m" 
					+ (remainingTime - ((double)minite * 60)).ToString().PadLeft(2,'0') 
					+ "s";
			}else{
				SpeedUpText2.text = remainingTime.ToString().PadLeft(2,'0') + "s";
			}
		}

		if(shopPowerManager.IsFinish()){
			PowerUpText1.enabled = false;
			PowerUpText2.enabled = false;
		}else{
			PowerUpText1.enabled = true;
			PowerUpText2.enabled = true;
			double remainingTime = shopPowerManager.GetTime () - shopPowerManager.GetElapseSec ();

			if(remainingTime >= 60.0f){
				int minite = (int)(remainingTime) / 60;
				PowerUpText2.text = 
					minite.ToString().PadLeft(2,'0') 
					+ "m" 
					+ (remainingTime - ((double)minite * 60)).ToString().PadLeft(2,'0') 
					+ "s";
			}else{
				PowerUpText2.text = remainingTime.ToString().PadLeft(2,'0') + "s";
			}
		}
	}
}
