/*
 * Keeps the player's money, diamonds, points and lifetime counters, shows them in the HUD each
 * frame and persists them through PlayerPrefs. Start loads this object's data and then every other
 * manager reached through ScriptManager. AllSave writes them all back on quit and on each pause.
 * On load and on resume, SetStopMoney turns the time since the last save into a pending money and
 * point reward held by the collect button. Diamonds are split between a free balance kept here and
 * a purchased balance kept by the purchaser script.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Upper cap for the long counters: tapNum, totalPoint and tenseiNum.
	/// </summary>
	const long longMax = 999999999999999;
	public bool isDebug;
	static readonly decimal moneyMax =999999999999999999999M;
	public static float deltaTime;
	/// <summary>
	/// Set at the start of AllLoad. AllSave returns early until then, so a pause before loading
	/// cannot write default values over the stored ones.
	/// </summary>
	private bool isLoad;
	public string iosStoreUrl;
	public string androidStorUrl;
	public string hashTagText;
	public string emailAddress = "sample@sample.com";
	public string mailSubject = "件名を入力";
	public string mailBody = "本文を入力";

	decimal nowMoney = 100;
	public long nowDiamond;
	public int reviewCreateDia = 5;
	public int oneDiamond = 1;
	public Text moneyText;
	public Text diamondText;
	public Text roomPointText;
	long tapNum;
	int battleLogCreatePoint = 100;
	/// <summary>
	/// The next nowPoint threshold that emits a log message. It advances by battleLogCreatePoint
	/// each time a threshold is crossed.
	/// </summary>
	long oldPoint = 100;
	int adNumLimitCount;
	int sumAdNum;
	int twitterNum;
	bool isSound = true;
	bool isPush = true;
	long tenseiNum;
	long totalPoint;
	public long nowPoint;
	/// <summary>
	/// Pending diamonds and money. They are not part of the live balances, but Save adds them to
	/// the stored totals, so they take effect after the next load.
	/// </summary>
	int waitDia;
	decimal waitMoney;
	public float strRateA = 1.002f;
	public float strRateB = 0.45f;
	public float buyCostRateA = 1.002f;
	public float buyCostRateB = 0.45f;
	public float skillBuyCostRateA;
	public float skillBuyCostRateB;
	public GameObject moneyPrefab;
	public GameObject diamondPrefab;
	public GameObject notTextPrefab;
	public GameObject pointTextPrefab;
	public GameObject tapEffectPrefab;
	public GameObject tapEffectPrefab2;
	public int moneyGetSecond = 10;
	public int moneyEnemyMax = 100;
	public float stopPointRate = 0.1f;
	int moneyEnemyNum;
	public BoxGacha[] boxGatyaScript;
	bool isBackGround;
	public AttackExecManager[] attackExecManagerScript;
	public ExecManager[] execManager;
	public float GetStrRateA(){
		return strRateA;
	}
	public float GetStrRateB(){
		return strRateB;
	}
	public float GetBuyCostRateA(){
		return buyCostRateA;
	}
	public float GetBuyCostRateB(){
		return buyCostRateB;
	}
	public float GetSkillBuyCostRateA(){
		return skillBuyCostRateA;
	}
	public float GetSkillBuyCostRateB(){
		return skillBuyCostRateB;
	}

	// Use this for initialization
	void Start () {
		ScriptManager.soundManagerScript.PlayBGM (SoundManager.BGM.MAIN,true);
		AllLoad ();
	}
	
	// Update is called once per frame
	void Update () {
		moneyText.text = nowMoney.ToString ("N0");
		diamondText.text = GetNowDiamond().ToString("N0");
		roomPointText.text = GetNowPoint ().ToString ("N0") + "点";
		deltaTime = Time.deltaTime;
	}
	/// <summary>
	/// nowPoint is clamped to 0..99999, while totalPoint only grows and is capped at longMax. With
	/// oldPoint at 100, a jump from 80 to 250 logs the 100 and 200 thresholds and leaves oldPoint
	/// at 300. A loss of 100 or more lowers oldPoint by a single 100, whatever the size of the
	/// loss.
	/// </summary>
	public void AddPoint(long addNum){
		nowPoint += addNum;
		nowPoint = (long)Mathf.Clamp (nowPoint, 0, 99999);
		if(addNum > 0){
			ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.POINT);
			totalPoint += addNum;
			if (totalPoint > longMax) {
				totalPoint = longMax;
			}
			GameObject canvasobj = (GameObject)Instantiate (pointTextPrefab, new Vector3(0, -500, 0), Quaternion.identity);   
			canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false); 
			canvasobj.GetComponent<NotBuyText> ().SetPointText (addNum.ToString ());
			while(nowPoint >= oldPoint){
				ScriptManager.logManagerScript.CreateInformation ("TOTAL" + oldPoint + "点突破　" + ScriptManager.charaManagerScript.GetRandomGantzSeriph (), LogManager.LOG_COLOR.NORMAL);
				oldPoint += battleLogCreatePoint;
			}
		}
		if (addNum <= -100) {
			oldPoint -= 100;
		}
	}
	public long GetNowPoint(){
		return nowPoint;
	}
	public long GetTotalPoint(){
		return totalPoint;
	}
	public decimal GetNowMoney(){
		return nowMoney;
	}
	public void AddNowMoney(decimal addNum){
		nowMoney += addNum;
		if (nowMoney > moneyMax) {
			nowMoney = moneyMax;
		}
	}
	public long GetNowDiamond(){
		return nowDiamond + ScriptManager.purchaserScript.GetSumDia ();
	}
	/// <summary>
	/// Spending draws from purchased diamonds first. With 3 purchased, 10 free and addNum -5, sum
	/// is -2, so the free balance drops to 8 and SubDia receives -3, the part covered by purchases.
	/// If the purchased diamonds cover the whole cost, SubDia receives all of addNum. The final
	/// clamp keeps free plus purchased at or below 99999.
	/// </summary>
	public void AddNowDiamond(long addNum){
		if (addNum < 0) {
			if (ScriptManager.purchaserScript.GetSumDia () > 0) {
				int sum = ScriptManager.purchaserScript.GetSumDia() + (int)addNum;
				if (sum < 0) {
					nowDiamond += sum;
					ScriptManager.purchaserScript.SubDia ((int)addNum - sum);
				} else {
					ScriptManager.purchaserScript.SubDia ((int)addNum);
				}
			} else {
				nowDiamond += addNum;
			}
		} else {
			nowDiamond += addNum;
		}
		nowDiamond = (long)Mathf.Clamp (nowDiamond, 0, 99999 - ScriptManager.purchaserScript.GetSumDia());
	}
	public void CreateMoneyObj(decimal oneMoney,bool isButton = false){
		GameObject canvasobj = Instantiate (moneyPrefab);    
		canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false); 
		canvasobj.GetComponent<GoldHorn> ().SetMoney (oneMoney);
		if (isButton) {
			canvasobj.transform.localPosition = new Vector3 (-326, -46, 0);
		}
	}
	public void CreateDiamondObj(){
		GameObject canvasobj = Instantiate (diamondPrefab);    
		canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false); 
	}
	public int GetOneDiamond(){
		return oneDiamond;
	}
	public void AddTapNum(){
		tapNum++;
		if (tapNum > longMax) {
			tapNum = longMax;
		}
	}
	public long GetTapNum(){
		return tapNum;
	}
	public int GetAdNumLimitCount(){
		return adNumLimitCount;
	}
	public void AddAdNumLimitCount(){
		adNumLimitCount++;
	}
	public int GetSumAdNum(){
		return sumAdNum;
	}
	public void AddSumAdNum(){
		sumAdNum++;
		if (sumAdNum >= int.MaxValue) {
			sumAdNum = int.MaxValue;
		}
	}
	public void AddTwitterNum(){
		twitterNum++;
		if (twitterNum >= int.MaxValue) {
			twitterNum = int.MaxValue;
		}
	}
	public int GetTwitterNum(){
		return twitterNum;
	}
	public void CreateTapEffect(){
		// Maps the pointer into a 640×1136 canvas space centred on the origin: viewport (0.5, 0.5)
		// becomes (0, 0) and (1, 1) becomes (320, 568). Parenting with worldPositionStays false
		// makes p the local position.
		Vector3 p = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		p.x *= 640;
		p.y *= 1136;
		p.x -= 320;
		p.y -= 568;
		GameObject canvasobj = (GameObject)Instantiate (tapEffectPrefab, p,Quaternion.identity);    
		canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false);  
	}
	public void CreateTapEffect2(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			// Only hits on an object named BG spawn the tap effect, placed at the 3D hit point.
			if(hit.transform.gameObject.name == "BG"){
				Vector3 position = hit.point;
				effectManager effectManagerScript = GameObject.Find ("effectManager").GetComponent<effectManager> ();
				effectManagerScript.CreateEffect (effectManager.EFFECTLIST.TAP, position, Vector3.zero);
			}

		}

	}
	public void CreateTarineText(){
		Vector3 q = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		q.x *= 640;
		q.y *= 1136;
		q.x -= 320;
		q.y -= 568;
		// Uses the same mapping as CreateTapEffect, placed 70 units above the pointer.
		GameObject canvasobj = (GameObject)Instantiate (notTextPrefab, q + new Vector3(0,70,0),Quaternion.identity);    
		canvasobj.transform.SetParent (GameObject.Find ("Canvas").transform, false); 
		ScriptManager.soundManagerScript.PlaySE (SoundManager.SE.BUTTON_LOCK);
	}
	public string GetEmailAddress(){
		return emailAddress;
	}
	public string GetMailSubject(){
		return mailSubject;
	}
	public string GetMailBody(){
		return mailBody;
	}
	public string GetIosStoreUrl(){
		return iosStoreUrl;
	}
	public string GetAndroidStoreUrl(){
		return androidStorUrl;
	}
	public string GetHashTagText(){
		return hashTagText;
	}
	public int GetReviewCreateDia(){
		return reviewCreateDia;
	}
	public bool GetIsDebug(){
		return isDebug;
	}
	public long GetTenseiNum(){
		return tenseiNum;
	}
	public void AllTenseiReset(){
		// Order of the reset: restart effect, clear the offline count, request the tensei
		// diamonds, count the reset, zero the money, then reset enemies and characters. Diamonds
		// and points are left untouched.
		effectManager efeMgr = GameObject.Find ("effectManager").GetComponent<effectManager> ();
		efeMgr.CreateEffect (effectManager.EFFECTLIST.RESTART, Vector3.zero, Vector3.zero);
		ResetMoneyEnemyNum ();
		ScriptManager.enemyManagerScript.CreateTenseiDia ();
		tenseiNum++;
		if (tenseiNum > longMax) {
			tenseiNum = longMax;
		}
		nowMoney = 0;
		ScriptManager.enemyManagerScript.TenseiReset();
		ScriptManager.charaManagerScript.TenseiReset ();
	}
	public void AddwaitDia(int addNum){
		waitDia += addNum;
	}
	public void AddwaitMoney(decimal addNum){
		waitMoney += addNum;
	}
	public bool GetIsSound(){
		return isSound;
	}
	public void SetIsSound(bool setState){
		isSound = setState;
	}
	public bool GetIsPush(){
		return isPush;
	}
	public void SetIsPush(bool setState){
		isPush = setState;
		GameObject.Find ("localNotification").GetComponent<localNotification> ().SetNotifitationMode (isPush);

	}
	void OnApplicationQuit() {
		AllSave ();
	}
	void OnApplicationPause(bool pauseStatus){
		// On resume, cancels the pending notification and, only after a pause was seen, recomputes
		// the offline reward. On pause, saves everything, which stamps endMoneyTime, and schedules
		// one randomly chosen notification message.
		if (pauseStatus == false) {
			GameObject.Find ("localNotification").GetComponent<localNotification> ().CancelLocalNotification ();
			if (isBackGround) {
				SetStopMoney ();
				isBackGround = false;
			}
		}
		if (pauseStatus == true) {
			isBackGround = true;
			AllSave ();
			localNotification localNotificationScript = GameObject.Find ("localNotification").GetComponent<localNotification> ();
			int choiceMessage = Random.Range (0, localNotificationScript.GetMessageMax ());
			localNotificationScript.addLocalNotification (choiceMessage, 86400);
		}
	}
	public int GetMoneyEnemyNum(){
		return moneyEnemyNum;
	}
	public void ResetMoneyEnemyNum(){
		moneyEnemyNum = 0;
	}
	void Save(){
		// Decimal and long values are stored as strings, because PlayerPrefs only has int, float
		// and string setters. Bools are stored through ToString and read back with bool.Parse.
		PlayerPrefs.SetString ("nowMoney", (nowMoney + waitMoney).ToString());
		PlayerPrefs.SetString ("nowDiamond", (nowDiamond + waitDia).ToString ());
		PlayerPrefs.SetString ("tapNum", tapNum.ToString ());
		PlayerPrefs.SetInt ("adNumLimitCount", adNumLimitCount);
		PlayerPrefs.SetInt ("sumAdNum", sumAdNum);
		PlayerPrefs.SetInt ("twitterNum", twitterNum);
		PlayerPrefs.SetString ("tenseiNum", tenseiNum.ToString ());
		PlayerPrefs.SetString ("totalPoint", totalPoint.ToString ());
		PlayerPrefs.SetString ("nowPoint", nowPoint.ToString ());
		PlayerPrefs.SetString ("oldPoint", oldPoint.ToString ());
		PlayerPrefs.SetString ("endMoneyTime", ScriptManager.timeManagerScript.GetNowTime ().ToString ());
		PlayerPrefs.SetInt ("moneyEnemyNum", moneyEnemyNum);
		PlayerPrefs.SetString ("isSound", isSound.ToString ());
		PlayerPrefs.SetString ("isPush", isPush.ToString ());
	}
	void Load(){
		// Without the tutorial key, only today's day number is stored and the field defaults stay
		// in place. Day counts days since DateTime.MinValue; when it differs from today,
		// adNumLimitCount restarts at 0, which makes it a per-day count.
		if (!PlayerPrefs.HasKey ("tutorial")) {
			PlayerPrefs.SetInt ("Day", System.DateTime.Now.Date.Subtract (System.DateTime.MinValue).Days);
			return;
		}
		if (PlayerPrefs.HasKey ("Day")) {
			adNumLimitCount = PlayerPrefs.GetInt ("adNumLimitCount");
			if (PlayerPrefs.GetInt ("Day") != System.DateTime.Now.Date.Subtract (System.DateTime.MinValue).Days) {
				adNumLimitCount = 0;
				PlayerPrefs.SetInt ("Day", System.DateTime.Now.Date.Subtract (System.DateTime.MinValue).Days);
			} else {
				Debug.Log ("本日受け取り済み");
			}
			nowMoney = decimal.Parse(PlayerPrefs.GetString ("nowMoney"));
			// A negative stored money value is replaced by 10000.
			if (nowMoney < 0) {
				nowMoney = 10000;
			}
			nowDiamond = long.Parse(PlayerPrefs.GetString ("nowDiamond"));
			tapNum = long.Parse(PlayerPrefs.GetString ("tapNum"));
			sumAdNum = PlayerPrefs.GetInt ("sumAdNum");
			twitterNum = PlayerPrefs.GetInt ("twitterNum");
			tenseiNum =  long.Parse(PlayerPrefs.GetString ("tenseiNum"));
			totalPoint =  long.Parse(PlayerPrefs.GetString ("totalPoint"));
			nowPoint =  long.Parse(PlayerPrefs.GetString ("nowPoint"));
			oldPoint = long.Parse(PlayerPrefs.GetString ("oldPoint"));
			isSound = bool.Parse (PlayerPrefs.GetString ("isSound"));
			if (!isSound) {
				ScriptManager.soundManagerScript.OffBGM ();
				ScriptManager.soundManagerScript.OffSE ();
			}
			isPush = bool.Parse (PlayerPrefs.GetString ("isPush"));
		} else {
			PlayerPrefs.SetInt ("Day", System.DateTime.Now.Date.Subtract (System.DateTime.MinValue).Days);
		}
	}
	void AllSave(){
		// Skipped before AllLoad has run and before the tutorial key exists. Writes this object's
		// data first, then each manager, then each element of the three arrays.
		if (!isLoad) {
			return;
		}
		if (!PlayerPrefs.HasKey ("tutorial")) {
			return;
		}
		Save ();
		ScriptManager.charaManagerScript.Save ();
		ScriptManager.skillManagerScript.Save ();
		ScriptManager.enemyManagerScript.Save ();
		ScriptManager.iconManagerScript.Save ();
		ScriptManager.missionManagerScript.Save ();
		ScriptManager.specialAttackManagerScript.Save ();
		ScriptManager.logManagerScript.Save ();
		ScriptManager.presentManagerScript.Save ();
		ScriptManager.shopManagerScript.Save ();
		ScriptManager.purchaserScript.Save ();
		for (int i = 0; i < attackExecManagerScript.Length; i++) {
			attackExecManagerScript [i].Save ();
		}
		for (int i = 0; i < execManager.Length; i++) {
			execManager [i].Save ();
		}
		for (int i = 0; i < boxGatyaScript.Length; i++) {
			boxGatyaScript [i].Save ();
		}
	}
	void AllLoad(){
		isLoad = true;
		Load ();
		for (int i = 0; i < boxGatyaScript.Length; i++) {
			boxGatyaScript [i].Load ();
		}
		for (int i = 0; i < attackExecManagerScript.Length; i++) {
			attackExecManagerScript [i].Load ();
		}
		for (int i = 0; i < execManager.Length; i++) {
			execManager [i].Load ();
		}
		ScriptManager.charaManagerScript.Load ();
		ScriptManager.skillManagerScript.Load ();
		ScriptManager.enemyManagerScript.Load ();
		ScriptManager.iconManagerScript.Load ();
		ScriptManager.missionManagerScript.Load ();
		ScriptManager.specialAttackManagerScript.Load ();
		ScriptManager.logManagerScript.Load ();
		ScriptManager.presentManagerScript.Load ();
		ScriptManager.shopManagerScript.Load ();
		ScriptManager.purchaserScript.Load ();
		if (PlayerPrefs.HasKey ("moneyEnemyNum")) {
			SetStopMoney ();
		}
	}
	/// <summary>
	/// Rebuilds the pending offline reward as the saved count plus one per moneyGetSecond seconds
	/// elapsed, clamped to 1..moneyEnemyMax. Example: saved count 2, 125 s elapsed and
	/// moneyGetSecond 10 give 125 / 10 = 12, so the count is 14. Money is the count times the
	/// normal enemy money. Points are count × stop point × stopPointRate, truncated, so 14 × 50 ×
	/// 0.1 = 70. The lower clamp of 1 means the collect button shows after every call.
	/// </summary>
	public void SetStopMoney(){
		if (!PlayerPrefs.HasKey ("tutorial")) {
			return;
		}
		moneyEnemyNum = PlayerPrefs.GetInt ("moneyEnemyNum");
		double diff = ScriptManager.timeManagerScript.GetElapseSec(long.Parse (PlayerPrefs.GetString ("endMoneyTime")));
		moneyEnemyNum += (int)diff / moneyGetSecond;
		moneyEnemyNum = Mathf.Clamp (moneyEnemyNum, 1, moneyEnemyMax);
		ScriptManager.getMoneyScript.SetGetMoney (moneyEnemyNum * ScriptManager.enemyManagerScript.GetNormalEnemyMoney ());
		ScriptManager.getMoneyScript.SetGetPoint ((long)((float)moneyEnemyNum * (float)ScriptManager.enemyManagerScript.GetStopPoint () * stopPointRate));
	}
}
