using UnityEngine;
using Reign;

/// <summary>
/// Banner ads: the AdMob banner made through Reign, shown or hidden together with the Facebook one.
/// </summary>
public class AdsDemo : MonoBehaviour
{
	public static AdsDemo singleton = null;
	static Ad ad;

	public static AdsDemo Create()
	{
		if (singleton == null)
		{
			singleton = new GameObject().AddComponent<AdsDemo>();
			singleton.name = "AdsDemo";
			AdDesc desc = new AdDesc();
			// The AdMob banner starts hidden; it is shown only when the Facebook banner fails.
			desc.Visible = false;
			desc.Android_AdMob_UnitID = "YOUR_ADMOB_BANNER_UNIT_ID";
			ad = AdManager.CreateAd(desc, createdCallback);
			DontDestroyOnLoad(singleton);
		}
		return singleton;
	}

	static void createdCallback(bool succeeded)
	{
		if (!succeeded)
			Debug.LogError("AdMob banner was not created");
	}

	/// <summary>
	/// Shows or hides the banners; none is shown once ads are removed.
	/// </summary>
	public static void visibilityChangeAd(bool visibilty)
	{
		if (Game.adsRemoved == 1)
			visibilty = false;
		admobAdVisibility(visibilty);
		facebookBannerads.visibilityChangeAd(visibilty);
	}

	public static void admobAdVisibility(bool visibilty)
	{
		if (ad != null)
			ad.Visible = visibilty && Game.adsRemoved == 0;
	}
}
