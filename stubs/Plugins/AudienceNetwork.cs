// Stand-in for the Facebook Audience Network SDK (not its code): ads load at once and print when shown; callbacks come at once on the caller's thread.
using System;
using System.Globalization;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize { BANNER_HEIGHT_50 }

	public class AdView
	{
		readonly string placementId;
		bool loaded, shown, disposed;

		public Action AdViewDidLoad { get; set; }
		public Action<string> AdViewDidFailWithError { get; set; }
		public Action AdViewWillLogImpression { get; set; }
		public Action AdViewDidClick { get; set; }

		public AdView(string placementId, AdSize size)
		{
			this.placementId = placementId;
		}

		public void Register(GameObject gameObject)
		{
			// Callbacks are called at once, so no object is needed to bring them to the main thread.
		}

		public void LoadAd()
		{
			string error = disposed ? "ad view disposed" : string.IsNullOrEmpty(placementId) ? "no placement id" : null;
			loaded = error == null;
			if (error != null)
				AdViewDidFailWithError?.Invoke(error);
			else
				AdViewDidLoad?.Invoke();
		}

		public bool Show(double y)
		{
			if (!loaded || disposed)
				return false;
			shown = true;
			Debug.Log("[ad] Audience Network banner shown at y=" + y.ToString(CultureInfo.InvariantCulture));
			AdViewWillLogImpression?.Invoke();
			return true;
		}

		public void Dispose()
		{
			if (shown)
				Debug.Log("[ad] Audience Network banner hidden");
			shown = loaded = false;
			disposed = true;
		}

		public static explicit operator bool(AdView adView)
		{
			return adView != null && !adView.disposed;
		}
	}

	public class InterstitialAd
	{
		readonly string placementId;
		bool loaded, disposed;

		public Action InterstitialAdDidLoad { get; set; }
		public Action<string> InterstitialAdDidFailWithError { get; set; }
		public Action InterstitialAdWillLogImpression { get; set; }
		public Action InterstitialAdDidClick { get; set; }

		public InterstitialAd(string placementId)
		{
			this.placementId = placementId;
		}

		public void Register(GameObject gameObject)
		{
			// As for AdView: no object is needed.
		}

		public void LoadAd()
		{
			string error = disposed ? "interstitial disposed" : string.IsNullOrEmpty(placementId) ? "no placement id" : null;
			loaded = error == null;
			if (error != null)
				InterstitialAdDidFailWithError?.Invoke(error);
			else
				InterstitialAdDidLoad?.Invoke();
		}

		public bool Show()
		{
			if (!loaded || disposed)
				return false;
			loaded = false;
			Debug.Log("[ad] Audience Network interstitial shown");
			InterstitialAdWillLogImpression?.Invoke();
			return true;
		}

		public void Dispose()
		{
			loaded = false;
			disposed = true;
		}
	}
}

namespace AudienceNetwork.Utility
{
	public static class AdUtility
	{
		const double Density = 2;

		/// <summary>Device pixels to density-independent units.</summary>
		public static double convert(double deviceSize)
		{
			return deviceSize / Density;
		}
	}
}
