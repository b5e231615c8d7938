// Stand-in for the Reign ads API with AdMob (not its code): a banner that prints when it is shown or hidden, an interstitial that caches and shows one ad, and the device id.
using System;
using System.IO;
using UnityEngine;

namespace Reign
{
	public delegate void AdCreatedCallbackMethod(bool succeeded);

	public class AdDesc
	{
		public bool Visible;
		public string Android_AdMob_UnitID;
	}

	public class Ad
	{
		bool visible;

		internal Ad(bool visible)
		{
			Debug.Log("[ad] AdMob banner created");
			Visible = visible;
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (value == visible)
					return;
				visible = value;
				Debug.Log(value ? "[ad] AdMob banner shown" : "[ad] AdMob banner hidden");
			}
		}
	}

	public static class AdManager
	{
		public static Ad CreateAd(AdDesc desc, AdCreatedCallbackMethod createdCallback)
		{
			Ad ad = new Ad(desc != null && desc.Visible);
			Plugin.AdMob_AdPlugin_Android.deviceIdU = Plugin.AdMob_AdPlugin_Android.DeviceId();
			if (createdCallback != null)
				createdCallback(true);
			return ad;
		}
	}

	public enum InterstitialAdEvents { Cached, Shown, Canceled, Error }

	public delegate void InterstitialAdEventCallbackMethod(InterstitialAdEvents adEvent, string eventMessage);
	public delegate void InterstitialAdCreatedCallbackMethod(bool succeeded);

	public class InterstitialAdDesc
	{
		public string Android_AdMob_UnitID;
		public InterstitialAdEventCallbackMethod EventCallback;
	}

	public class InterstitialAd
	{
		readonly InterstitialAdDesc desc;
		bool cached;

		internal InterstitialAd(InterstitialAdDesc desc)
		{
			this.desc = desc ?? new InterstitialAdDesc();
		}

		public void Cache()
		{
			cached = true;
			Report(InterstitialAdEvents.Cached, null);
		}

		public void Show()
		{
			if (!cached)
			{
				Report(InterstitialAdEvents.Error, "no interstitial cached");
				return;
			}
			cached = false;
			Debug.Log("[ad] AdMob interstitial shown");
			Report(InterstitialAdEvents.Shown, null);
		}

		void Report(InterstitialAdEvents adEvent, string message)
		{
			if (desc.EventCallback != null)
				desc.EventCallback(adEvent, message);
		}
	}

	public static class InterstitialAdManager
	{
		public static InterstitialAd CreateAd(InterstitialAdDesc desc, InterstitialAdCreatedCallbackMethod createdCallback)
		{
			InterstitialAd ad = new InterstitialAd(desc);
			if (createdCallback != null)
				createdCallback(true);
			return ad;
		}
	}
}

namespace Reign.Plugin
{
	public class AdMob_AdPlugin_Android
	{
		/// <summary>Empty until the AdMob banner is created; then this device's id.</summary>
		public static string deviceIdU = string.Empty;

		// The device's id is kept beside the PlayerPrefs file: the same across runs, another one for another PlayerPrefs file.
		internal static string DeviceId()
		{
			string path = PlayerPrefs.FilePath + ".deviceid";
			if (!File.Exists(path))
				File.WriteAllText(path, Guid.NewGuid().ToString("N"));
			return File.ReadAllText(path).Trim();
		}
	}
}
