// Stand-in for the Chartboost SDK (not its code): caches one interstitial and one rewarded video per location while the network has fill, and prints what it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("HomeScreen");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		/// <summary>Whether the ad network has ads to give; the host's no-fill setting and tests set it false.</summary>
		public static bool HasFill = true;

		const int RewardAmount = 1;
		static bool created, autoCache;
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), rewardedVideos = new HashSet<CBLocation>();

		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void Create()
		{
			created = true;
		}

		public static void setShouldPauseClickForConfirmation(bool shouldPause)
		{
			// Nobody clicks an ad here, so there is no click to pause.
		}

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			autoCache = autoCacheAds;
		}

		public static void cacheInterstitial(CBLocation location)
		{
			Cache(interstitials, location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return interstitials.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitials.Contains(location))
			{
				Debug.Log("[ad] no Chartboost interstitial cached at " + location);
				return;
			}
			bool display = true;
			if (shouldDisplayInterstitial != null)
				foreach (Func<CBLocation, bool> handler in shouldDisplayInterstitial.GetInvocationList())
					display &= handler(location);
			if (!display)
			{
				Debug.Log("[ad] Chartboost interstitial at " + location + " held back");
				return;
			}
			interstitials.Remove(location);
			Debug.Log("[ad] Chartboost interstitial shown at " + location);
			if (autoCache)
				Cache(interstitials, location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Cache(rewardedVideos, location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return rewardedVideos.Contains(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!rewardedVideos.Remove(location))
			{
				Debug.Log("[ad] no Chartboost rewarded video cached at " + location);
				return;
			}
			Debug.Log("[ad] Chartboost rewarded video shown at " + location);
			if (autoCache)
				Cache(rewardedVideos, location);
			if (didCompleteRewardedVideo != null)
				didCompleteRewardedVideo(location, RewardAmount);
		}

		// Nothing is cached before Create or while the network has no fill.
		static void Cache(HashSet<CBLocation> cache, CBLocation location)
		{
			if (created && HasFill && location != null)
				cache.Add(location);
		}
	}
}
