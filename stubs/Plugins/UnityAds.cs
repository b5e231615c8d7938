// Stand-in for Unity Ads (not its code): a video is ready in every zone while the network has fill, and a shown one is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Whether the ad network has ads to give; the host's no-fill setting and tests set it false.</summary>
		public static bool HasFill = true;

		public static bool IsReady(string placementId)
		{
			return HasFill && !string.IsNullOrEmpty(placementId);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			bool ready = IsReady(placementId);
			if (ready)
				Debug.Log("[ad] Unity Ads video shown in " + placementId);
			if (options != null && options.resultCallback != null)
				options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
