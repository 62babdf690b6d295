/*
 * Passes message[index] to LocalNotifications.Schedule, 86400 seconds ahead by default, only while
 * GetIsPush() is true; SetNotifitationMode(false) calls CancelAll.
 */
using UnityEngine;
using Notifications;

public class localNotification : MonoBehaviour {

	public string[] message;

	public int GetMessageMax(){
		return message.Length;
	}

	// 通知がオフなら予約しない
	public void addLocalNotification(int index, int seconds = 86400){
		if (!ScriptManager.gameManagerScript.GetIsPush ()) {
			return;
		}
		LocalNotifications.Schedule (message [index], seconds);
	}

	public void CancelLocalNotification(){
		LocalNotifications.CancelAll ();
	}

	public void SetNotifitationMode(bool setMode){
		if (!setMode) {
			CancelLocalNotification ();
		}
	}
}
