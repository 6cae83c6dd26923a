// Stand-in for Prime31's AdMob plug-in: a banner prints a line when it is shown or removed.
using UnityEngine;

public enum AdMobAndroidAd { smartBanner, AD_FTF_BOTTOM }
public enum AdMobAdPlacement { BottomCenter, BOTTOM_LEFT }

public static class AdMobAndroid
{
	public static void init(string publisherId) { }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { Debug.Log("ad: banner " + type + " at " + placement); }
	public static void destroyBanner() { Debug.Log("ad: banner removed"); }
}
