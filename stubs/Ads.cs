// Stand-ins for the ad SDKs (RevMob, MoPub, Tapgage, Adunion) and the web view of the Etcetera plugin:
// each logs the ad or page it would show, with the id it was given. None opens a connection.
using System.Collections.Generic;
using UnityEngine;

public class RevMob
{
	readonly string appId;

	RevMob(string appId) { this.appId = appId; }

	public static RevMob Start(Dictionary<string, string> appIds)
	{
		return new RevMob(appIds[Application.platform == RuntimePlatform.Android ? "Android" : "IOS"]);
	}

	public void ShowFullscreen() { Debug.Log("RevMob: full screen ad shown, app id " + appId); }
}

public static class MoPubMultiPlatformEventListener
{
	public const string MoPubFullscreenAdUnitId = "MOPUB_FULLSCREEN_AD_UNIT_ID";
}

public static class MoPubMultiPlatformManager
{
	public static void RequestInterstitialAd(string adUnitId, string keywords)
	{
		Debug.Log("MoPub: interstitial ad shown, ad unit " + adUnitId);
	}
}

public static class TapgageAndroid
{
	public static void Init(string appId, string interstitialAdSlotId)
	{
		Debug.Log("Tapgage: set up, app id " + appId + ", interstitial slot " + interstitialAdSlotId);
	}
}

public class AdunionIns
{
	public static readonly AdunionIns Instance = new AdunionIns();

	public void InitAdunionInsCs() { Debug.Log("Adunion: set up"); }
	public void ShowFullScreenAdCs(string placement) { Debug.Log("Adunion: full screen ad shown for " + placement); }
	public void ShowBannerAdCs(int position) { Debug.Log("Adunion: banner ad shown at position " + position); }
	public void CloseBannerAdCs() { Debug.Log("Adunion: banner ad closed"); }
	public void DestroyAdsCs() { Debug.Log("Adunion: ads destroyed"); }
}

public static class EtceteraAndroid
{
	public static void showWebView(string url) { Debug.Log("web view: " + url); }
}
