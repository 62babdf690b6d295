/*
 * Gives the current time as whole Unix seconds, and the seconds elapsed since such a stamp.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	static readonly System.DateTime baseTime = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

	// 現在時刻(秒)
	public long GetNowTime(){
		return (long)(System.DateTime.UtcNow - baseTime).TotalSeconds;
	}

	// sinceからの経過秒
	public double GetElapseSec(long since){
		// Both values are whole seconds, so the result changes in steps of one.
		return GetNowTime () - since;
	}
}
