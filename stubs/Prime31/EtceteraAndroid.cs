// Stand-in for Prime31's Etcetera plug-in: alerts, progress dialogs and the mail composer print
// one line each with what they show.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton) { Debug.Log("alert: " + title + " | " + message + " [" + positiveButton + "]"); }
	public static void showProgressDialog(string title, string message) { Debug.Log("progress: " + title + " | " + message); }
	public static void hideProgressDialog() { }
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Debug.Log("mail: " + subject + " | " + text); }
}
