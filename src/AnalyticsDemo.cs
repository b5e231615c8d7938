/*
 * Creates one analytics component on the first Create call, kept across scene loads, and sends
 * custom events through Unity Analytics, each with a single parameter. The send methods are
 * instance methods, so callers reach them through the object Create returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's named events to the analytics service.
/// </summary>
public class AnalyticsDemo : MonoBehaviour
{
	public static AnalyticsDemo instance = null;

	public static AnalyticsDemo Create()
	{
		if (instance == null)
		{
			instance = new GameObject().AddComponent<AnalyticsDemo>();
			instance.name = "AnalyticsDemo";
			DontDestroyOnLoad(instance);
		}
		return instance;
	}

	public void MissionsAnalytic(string mission)
	{
		Analytics.CustomEvent("Mission", new Dictionary<string, object> { { "name", mission } });
	}

	public void MissionOverAnalytic(string result)
	{
		Analytics.CustomEvent("MissionOver", new Dictionary<string, object> { { "result", result } });
	}

	public void LeaderboardAnalytic(string board, int score)
	{
		// The board name is used as the event name, so each leaderboard logs as a separate event.
		Analytics.CustomEvent(board, new Dictionary<string, object> { { "score", score } });
	}
}
