/*
 * Wall-clock timer based on Unix seconds, so it keeps counting while the app is closed. Begin
 * records the start time. Update sends Exec to execObject once the elapsed seconds reach the
 * duration, or sends ExecFromLoad when Load found the saved timer already over. Save and Load
 * store the start time, duration and running flag under keys prefixed with the object name.
 */
using UnityEngine;

// 実時間のタイマー。アプリを閉じても経過する
public class ExecManager : MonoBehaviour {

	public float[] execTime;		// StartExecの番号ごとの時間(秒)
	float time;
	long startTime;
	bool isExec;
	bool isFinishFromLoad;
	GameObject execObject;

	void Update () {
		// The flag stays set until an execObject exists, so ExecFromLoad is not lost when Load
		// runs before SetExecObject.
		if (isFinishFromLoad && execObject != null) {
			isFinishFromLoad = false;
			execObject.SendMessage ("ExecFromLoad");
		}
		if (isExec && GetElapseSec () >= time) {
			isExec = false;
			if (execObject != null) {
				execObject.SendMessage ("Exec");
			}
		}
	}

	// 終わったときに知らせるオブジェクト
	public void SetExecObject(GameObject setObject){
		execObject = setObject;
	}

	public void StartExec(int index){
		Begin (execTime [index]);
	}

	protected void Begin(float setTime){
		time = setTime;
		startTime = ScriptManager.timeManagerScript.GetNowTime ();
		isExec = true;
	}

	public bool IsFinish(){
		return !isExec;
	}

	public float GetTime(){
		return time;
	}

	public float GetElapseSec(){
		return (float)ScriptManager.timeManagerScript.GetElapseSec (startTime);
	}

	public void Save(){
		PlayerPrefs.SetString (gameObject.name + "startTime", startTime.ToString ());
		PlayerPrefs.SetFloat (gameObject.name + "time", time);
		PlayerPrefs.SetString (gameObject.name + "isExec", isExec.ToString ());
	}

	public void Load(){
		if (!PlayerPrefs.HasKey (gameObject.name + "isExec")) {
			return;
		}
		// The timer started in this session is kept so it can resume if the saved one has already
		// finished.
		bool isStarted = isExec;
		long startedTime = startTime;
		float startedExecTime = time;
		startTime = long.Parse (PlayerPrefs.GetString (gameObject.name + "startTime"));
		time = PlayerPrefs.GetFloat (gameObject.name + "time");
		isExec = bool.Parse (PlayerPrefs.GetString (gameObject.name + "isExec"));
		//閉じている間に終わった
		if (isExec && GetElapseSec () >= time) {
			isExec = false;
			isFinishFromLoad = true;
		}
		//保存したものが終わっていれば、今回の起動で始めたものを続ける
		if (!isExec && isStarted) {
			startTime = startedTime;
			time = startedExecTime;
			isExec = true;
		}
	}
}
