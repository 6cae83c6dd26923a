// Stand-in for Prime31's Facebook plug-in: the share dialog prints the post and reports it finished.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookManager
{
	public static event Action<bool> facebookComposerCompletedEvent;

	internal static void Completed(bool success) { if (facebookComposerCompletedEvent != null) facebookComposerCompletedEvent(success); }
}

public static class FacebookAndroid
{
	public static void init(bool printDebugOutput) { }

	public static void showFacebookShareDialog(Dictionary<string, object> parameters)
	{
		var fields = new List<string>();
		foreach (var pair in parameters) fields.Add(pair.Key + "=" + pair.Value);
		Debug.Log("facebook: " + string.Join(" | ", fields));
		FacebookManager.Completed(true);
	}
}
