using UnityEngine;
using Notifications;

public class localNotification : MonoBehaviour {

	public string[] message;
	bool isNotification = true;

	public int GetMessageMax(){
		return message.Length;
	}

	public void addLocalNotification(int index, int seconds = 86400){
		if (!isNotification) {
			return;
		}
		LocalNotifications.Schedule (message [index], seconds);
	}

	public void CancelLocalNotification(){
		LocalNotifications.CancelAll ();
	}

	public void SetNotifitationMode(bool setMode){
		isNotification = setMode;
		if (!isNotification) {
			CancelLocalNotification ();
		}
	}
}
