// Stand-ins for the phone's share sheet (SocialConnector) and local notifications (Notification): they print.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath) { Debug.Log("Share: " + text + " " + url + " " + imagePath); }
}

public static class Notification
{
	public static void ResetAllLocalNotifications() { Debug.Log("Notifications cleared"); }
	public static void RegisterLocalNotification(int id, double seconds, string message)
	{
		Debug.Log("Notification " + id + " in " + (long)seconds + "s: " + message);
	}
}
