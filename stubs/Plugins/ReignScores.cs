// Stand-in for the Reign scores and sign-in API (not its code): nobody can sign in here, so every request answers failure at once.
using System;
using System.Globalization;
using UnityEngine;

namespace Reign
{
	public enum ScoreAPIs { ReignScores, GameCenter, Google_Play }
	public enum LeaderboardSortOrders { HighToLow }
	public enum LeaderbaordScoreFormats { Whole }
	public enum LeaderboardScoreTimeFormats { Seconds }

	public delegate void CreatedScoreAPICallbackMethod(bool success, string errorMessage);
	public delegate void AuthenticateCallbackMethod(bool succeeded, string errorMessage);
	public delegate void ReportScoreCallbackMethod(bool succeeded, string errorMessage);
	public delegate void RequestScoresCallbackMethod(string scores, bool succeeded, string errorMessage);
	public delegate void ReportAchievementCallbackMethod(bool succeeded, string errorMessage);
	public delegate void RequestAchievementsCallbackMethod(Achievement[] achievements, bool succeeded, string errorMessage);
	public delegate void ShowNativeViewDoneCallbackMethod(bool succeeded, string errorMessage);

	public class LeaderboardDesc
	{
		public string ID, Desc;
		public LeaderboardSortOrders SortOrder;
		public LeaderbaordScoreFormats ScoreFormat;
		public int ScoreFormat_DecimalPlaces;
		public LeaderboardScoreTimeFormats ScoreTimeFormat;
		public Guid Editor_ReignScores_ID, WinRT_ReignScores_ID, WP8_ReignScores_ID, BB10_ReignScores_ID, iOS_ReignScores_ID, Android_ReignScores_ID, Win32_ReignScores_ID, OSX_ReignScores_ID, Linux_ReignScores_ID;
		public string iOS_GameCenter_ID, Android_GooglePlay_ID, Android_GameCircle_ID;
	}

	public class AchievementDesc
	{
		public string ID, Name, Desc;
		public int PercentCompletedAtValue;
		public bool IsIncremental;
		public Guid Editor_ReignScores_ID, WinRT_ReignScores_ID, WP8_ReignScores_ID, BB10_ReignScores_ID, iOS_ReignScores_ID, Android_ReignScores_ID, Win32_ReignScores_ID, OSX_ReignScores_ID, Linux_ReignScores_ID;
		public string iOS_GameCenter_ID, Android_GooglePlay_ID, Android_GameCircle_ID;
	}

	public class Achievement
	{
		public string ID, Name;
		public float PercentComplete;
	}

	public class ScoreDesc
	{
		public string ReignScores_ServicesURL, ReignScores_GameKey, ReignScores_UserKey;
		public LeaderboardDesc[] LeaderboardDescs;
		public AchievementDesc[] AchievementDescs;
		public ScoreAPIs Editor_ScoreAPI, WinRT_ScoreAPI, WP8_ScoreAPI, BB10_ScoreAPI, iOS_ScoreAPI, Android_ScoreAPI, Win32_ScoreAPI, OSX_ScoreAPI, Linux_ScoreAPI;
		public string Editor_ReignScores_GameID, WinRT_ReignScores_GameID, WP8_ReignScores_GameID, BB10_ReignScores_GameID, iOS_ReignScores_GameID, Android_ReignScores_GameID, Win32_ReignScores_GameID, OSX_ReignScores_GameID, Linux_ReignScores_GameID;
	}

	public static class ScoreManager
	{
		const string NoSignIn = "sign-in is not available on this device";
		static ScoreDesc desc;

		public static void Init(ScoreDesc desc, CreatedScoreAPICallbackMethod createdCallback, int x, int y, string packageName)
		{
			ScoreManager.desc = desc;
			if (createdCallback != null)
				createdCallback(desc != null, desc != null ? null : "no ScoreDesc given");
		}

		public static void Authenticate(AuthenticateCallbackMethod callback)
		{
			// Sign-in always fails here; with Google_Play as the score API, Reign opens the Google
			// Play Games sign-in.
			Debug.Log("[sign-in] Google Play sign-in failed: " + NoSignIn);
			if (callback != null)
				callback(false, NoSignIn);
		}

		public static void Logout()
		{
			// Nobody is signed in, so there is nothing to sign out of.
		}

		public static void GooglePlusUpdate(string packageName, int x, int y, bool visible, int size)
		{
			// There is no Google+ button to place without sign-in.
		}

		public static void GooglePlusVisibility(bool visible)
		{
		}

		public static void ReportScore(string leaderboardID, float score, ReportScoreCallbackMethod callback)
		{
			string error = Refuse("score " + score.ToString(CultureInfo.InvariantCulture) + " not reported to " + leaderboardID);
			if (callback != null)
				callback(false, error);
		}

		public static void RequestScores(string leaderboardID, int offset, int range, RequestScoresCallbackMethod callback)
		{
			string error = Refuse("scores " + offset + "-" + (offset + range - 1) + " of " + leaderboardID + " not loaded");
			if (callback != null)
				callback(null, false, error);
		}

		public static void ReportAchievement(string achievementID, float percentComplete, ReportAchievementCallbackMethod callback)
		{
			string error = Refuse("achievement " + achievementID + " (" + percentComplete.ToString(CultureInfo.InvariantCulture) + "%) not reported");
			if (callback != null)
				callback(false, error);
		}

		public static void RequestAchievements(RequestAchievementsCallbackMethod callback)
		{
			string error = Refuse("achievements not loaded");
			if (callback != null)
				callback(Array.Empty<Achievement>(), false, error);
		}

		public static void ShowNativeScoresPage(string leaderboardID, ShowNativeViewDoneCallbackMethod callback)
		{
			string error = Refuse("leaderboard " + leaderboardID + " not shown");
			if (callback != null)
				callback(false, error);
		}

		public static void ShowNativeAchievementsPage(ShowNativeViewDoneCallbackMethod callback)
		{
			string error = Refuse("achievements page not shown");
			if (callback != null)
				callback(false, error);
		}

		// The reason a request fails: not initialized, or else no sign-in.
		static string Refuse(string what)
		{
			string error = what + ": " + (desc == null ? "scores are not initialized" : "not signed in (" + NoSignIn + ")");
			Debug.Log("[scores] " + error);
			return error;
		}
	}
}
