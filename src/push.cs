/*
 * Initializes OneSignal push notifications at start, with a handler that ignores every received
 * notification.
 */
using UnityEngine;
using System.Collections.Generic;

public class push : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		OneSignal.Init("ONESIGNAL_APP_ID","ONESIGNAL_APP_ID",new OneSignal.NotificationReceived(HandleNotification));
		
	}

	
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}
}
