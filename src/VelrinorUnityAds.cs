using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads rewarded videos, tried after Chartboost.
/// </summary>
public class VelrinorUnityAds
{
	public static string ZoneRewardString = "rewardedVideo";

	public static bool isReady(string zone)
	{
		return Advertisement.IsReady(zone);
	}

	public static void ShowAds(string zone, ShowOptions options)
	{
		Advertisement.Show(zone, options);
	}
}
