/*
 * On start, clears every pending Android local notification and then schedules three reminders, so
 * each launch replaces the earlier schedule instead of adding to it.
 */
using UnityEngine;
using SA.Common.Pattern;

public class NativeNotification : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
		//发送通知栏
		Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("Puppy is missing you", "Today you still not play with the cute puppy!", 1*24*3600);
		// Delays are in seconds: 3*24*3600 is 259200, three days.
		Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("Puppy is missing you", "Puppy is hungry!", 3*24*3600);
		Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("Puppy is missing you", "Puppy is boring", 5*24*3600);
		
	}
}
