// Stand-in for Prime31's Chartboost plug-in: an interstitial prints a line.
using UnityEngine;

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { }
	public static void showInterstitial(string location) { Debug.Log("ad: interstitial"); }
}
