using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh for a test and drives it with the host's commands.</summary>
static class Harness
{
	static Dictionary<FieldInfo, object> statics;
	static StringWriter output;

	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "avoid-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	}

	/// <summary>A new start of the program (static state as at launch) on the given PlayerPrefs file.</summary>
	public static string Start(string prefs = null, string server = null, bool adFill = true, int seed = 1)
	{
		PlayerLoop.Reset();
		ResetStatics();
		output = new StringWriter();
		Console.SetOut(output);
		UnityEngine.Random.InitState(seed);
		prefs = prefs ?? NewPrefs();
		Host.Start(prefs, server ?? "http://127.0.0.1:" + FreePort(), adFill);
		return prefs;
	}

	static void ResetStatics()
	{
		var fields = new[] { typeof(Game).Assembly, typeof(ChartboostSDK.Chartboost).Assembly }
			.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t =>
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			}).Where(f => !f.IsLiteral).ToArray();
		if (statics == null)
			statics = fields.Where(f => !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var pair in statics)
			pair.Key.SetValue(null, pair.Value);
		foreach (FieldInfo f in fields.Where(f => f.IsInitOnly))
		{
			object value = f.GetValue(null);
			value?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
		}
	}

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>Runs host commands and answers what they printed.</summary>
	public static string Run(params string[] commands)
	{
		return During(() =>
		{
			foreach (string command in commands)
				Host.Execute(command);
		});
	}

	/// <summary>What the program printed while the action ran.</summary>
	public static string During(Action action)
	{
		int start = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(start);
	}

	public static string Shows { get { return Host.Show(); } }

	public static void Seconds(float seconds)
	{
		Host.Frames((int)Math.Round(seconds / Host.FrameTime));
	}

	/// <summary>Runs frames until the condition holds, at most the given game time.</summary>
	public static bool Until(Func<bool> condition, float seconds = 180f)
	{
		for (int i = 0; i < seconds / Host.FrameTime && !condition(); i++)
			Host.Frames(1);
		return condition();
	}

	/// <summary>Signed in to nothing, the menu shown: the state after the loading screen.</summary>
	public static void AtMenu()
	{
		Seconds(0.5f);
	}

	public static void Play()
	{
		AtMenu();
		Run("click Play");
	}

	/// <summary>Puts a prefab where the player is, as the spawners place pick-ups and lanes carry obstacles.</summary>
	public static GameObject PlaceAtPlayer(string prefab, bool onLane = false)
	{
		var go = (GameObject)Object.Instantiate(Resources.Load(prefab), PlayerMoveX.instance.transform.position, Quaternion.identity);
		if (onLane)
			go.transform.SetParent(PathsManager.instance.paths[0].transform);
		return go;
	}

	/// <summary>The run ends on an obstacle placed in the player's way; answers the run's score.</summary>
	public static int Crash()
	{
		PlaceAtPlayer("Obstacle", true);
		Assert.True(Until(() => Game.gameState == GameState.GameOver, 1f));
		Seconds(1f);
		return ScoreVelrinorManager.instance.score;
	}

	public static int Money { get { return Game.totalMoney; } }

	public static string Text(string name)
	{
		return Object.FindObjectsOfType<UnityEngine.UI.Text>().Last(t => t.name == name).text;
	}

	public static bool Shown(string screen)
	{
		return ("\n" + Shows).Contains("\n[" + screen + "]");
	}
}
