// Stand-in for Prime31's Twitter plug-in: it starts signed out, the login dialog signs in, and
// postStatusUpdate prints the status and, on the next frame, reports it finished.
using System;
using UnityEngine;

public static class TwitterManager
{
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void Completed(bool success) { if (tweetSheetCompletedEvent != null) tweetSheetCompletedEvent(success); }
}

public static class TwitterAndroid
{
	static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret) { loggedIn = false; }
	public static bool isLoggedIn() { return loggedIn; }

	public static void showLoginDialog()
	{
		Debug.Log("twitter: signed in");
		loggedIn = true;
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("twitter: " + status);
		DialogClosed.Next(() => TwitterManager.Completed(true));
	}
}
