/*
 * Creates one interstitial through Reign on the first Create call and asks it to cache at once.
 * The event callback keeps adCached in step: true after a Cached event, false after a Shown one.
 * AdCachedStatus reports that flag, so it stays false after a show until another Cached event
 * arrives.
 */
using UnityEngine;
using Reign;

/// <summary>
/// Reign's cached interstitial: cached ahead, shown after a game when GameManager.showads allows.
/// </summary>
public class InterstitialAdDemo : MonoBehaviour
{
	public static InterstitialAdDemo singleton = null;
	static InterstitialAd ad;
	static bool adCached;

	public static InterstitialAdDemo Create()
	{
		if (singleton == null)
		{
			singleton = new GameObject().AddComponent<InterstitialAdDemo>();
			singleton.name = "InterstitialAdDemo";
			InterstitialAdDesc desc = new InterstitialAdDesc();
			desc.Android_AdMob_UnitID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
			desc.EventCallback = eventCallback;
			ad = InterstitialAdManager.CreateAd(desc, createdCallback);
			// This runs after ad is assigned above; cacheAd does nothing while ad is null.
			cacheAd();
			DontDestroyOnLoad(singleton);
		}
		return singleton;
	}

	static void createdCallback(bool succeeded)
	{
		if (!succeeded)
			Debug.LogError("AdMob interstitial was not created");
	}

	static void eventCallback(InterstitialAdEvents adEvent, string eventMessage)
	{
		// Canceled and Error events leave adCached as it was.
		if (adEvent == InterstitialAdEvents.Cached)
			adCached = true;
		else if (adEvent == InterstitialAdEvents.Shown)
			adCached = false;
	}

	public static void cacheAd()
	{
		if (ad != null)
			ad.Cache();
	}

	public static bool AdCachedStatus()
	{
		return adCached;
	}

	public static void showAdClicked()
	{
		if (ad != null)
			ad.Show();
	}
}
