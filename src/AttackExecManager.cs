/*
 * An ExecManager timer that runs for a duration the caller passes in, rather than an execTime
 * entry.
 */
using UnityEngine;

// 時間を指定して動かすタイマー
public class AttackExecManager : ExecManager {

	public void StartExec(int index, float setTime){
		Begin (setTime);
	}
}
