// Stand-in for Prime31's Facebook plug-in: the share dialog prints the post and, as the dialog
// closes on the next frame, reports it finished.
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
		DialogClosed.Next(() => FacebookManager.Completed(true));
	}
}

// A plug-in dialog that closes on the next frame and then reports its result.
class DialogClosed : MonoBehaviour
{
	Action report;

	internal static void Next(Action report)
	{
		new GameObject("DialogClosed").AddComponent<DialogClosed>().report = report;
	}

	void Update()
	{
		Destroy(gameObject);
		report();
	}
}
