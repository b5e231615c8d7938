// The start: the engine's part of loading the Gameplay scene, running frames and feeding input, with
// the user's typed commands (show, click, tap, wait, back, type, focus, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// One frame is 1/60 s, about 0.0167 s. The wait command converts seconds into frames with this
	/// value.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	/// <summary>Settings: the PlayerPrefs file, the leaderboard server's address (null keeps the code's) and ad fill.</summary>
	public static void Start(string prefsFile, string serverUrl, bool adFill = true)
	{
		// Set before the scene loads, so the scripts read the chosen file.
		PlayerPrefs.FilePath = prefsFile;
		if (serverUrl != null)
			VelrinorBoard.baseUrl = serverUrl.TrimEnd('/');
		// One flag sets the fill for both ad services.
		ChartboostSDK.Chartboost.HasFill = adFill;
		UnityEngine.Advertisements.Advertisement.HasFill = adFill;
		// Assets and the scene must be registered before LoadScene asks for "Gameplay".
		GameplayScene.Register();
		PlayerLoop.LoadScene("Gameplay");
	}

	public static void Frames(int count)
	{
		// Stops early once the game has requested to quit.
		for (int i = 0; i < count && !PlayerLoop.QuitRequested; i++)
			PlayerLoop.Frame(FrameTime);
	}

	/// <summary>Runs one command line; false once the game has quit.</summary>
	public static bool Execute(string line)
	{
		// The line splits into at most three parts, so the third keeps its spaces. For example,
		// "type Name two words" gives the text "two words".
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		string argument = words.Length > 1 ? words[1] : null;
		switch (command)
		{
			case "":
				break;
			case "show":
				Console.Write(Show());
				break;
			case "click":
				Button button = argument == null ? null : FindButton(argument);
				if (button == null)
					Console.WriteLine("No active button " + argument);
				else
				{
					// The click is invoked directly, with no input event, and then one frame runs.
					button.onClick.Invoke();
					Frames(1);
				}
				break;
			case "tap":
				// The mouse is held for one frame and released on the next, so a tap takes two
				// frames.
				Input.SetMouseButton(0, true);
				Frames(1);
				Input.SetMouseButton(0, false);
				Frames(1);
				break;
			case "wait":
				// Parsing uses the invariant culture, so "1.5" always parses. "wait 1.5" runs 90
				// frames; a negative value runs none.
				if (argument == null || !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					Console.WriteLine("wait SECONDS");
				else
					Frames((int)Math.Round(seconds / FrameTime));
				break;
			case "back":
				Input.PressKey(KeyCode.Escape);
				Frames(1);
				break;
			case "type":
				InputField field = Active<InputField>().FirstOrDefault(f => f.name == argument);
				if (field == null)
					Console.WriteLine("No active input field " + argument);
				else
				{
					field.text = words.Length > 2 ? words[2] : string.Empty;
					Frames(1);
				}
				break;
			case "focus":
				// Any argument other than "off", including none, restores focus.
				PlayerLoop.Focus(argument != "off");
				Frames(1);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("Commands: show, click NAME, tap, wait SECONDS, back, type NAME TEXT, focus off, quit");
				break;
		}
		// Also returns false when the game has quit on its own.
		return !PlayerLoop.QuitRequested;
	}

	static Transform Canvas()
	{
		// First throws if no root canvas exists.
		return UnityEngine.Object.FindObjectsOfType<RectTransform>().First(t => t.name == "Canvas" && t.parent == null);
	}

	static IEnumerable<T> Active<T>() where T : Behaviour
	{
		// GetComponentsInChildren skips inactive objects by default, so only enabled components on
		// active screens are returned.
		return Canvas().GetComponentsInChildren<T>().Where(c => c.enabled);
	}

	static string PathOf(Transform t)
	{
		// The path stops below the canvas. For example, the store's OK button gives
		// "Store/NoVideo/NoVideoOk".
		return t.parent == null || t.parent.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	/// <summary>The topmost active button (the last drawn) whose name or path ends with NAME.</summary>
	public static Button FindButton(string name)
	{
		// The last match wins because later siblings are drawn on top.
		return Active<Button>().LastOrDefault(b => b.name == name || PathOf(b.transform).EndsWith("/" + name));
	}

	/// <summary>The active screens under the canvas, with their active texts and buttons.</summary>
	public static string Show()
	{
		var text = new StringBuilder();
		Button[] buttons = Active<Button>().ToArray();
		foreach (Transform screen in Enumerable.Range(0, Canvas().childCount).Select(i => Canvas().GetChild(i)).Where(s => s.gameObject.activeSelf))
		{
			text.AppendLine("[" + screen.name + "]");
			foreach (Text label in screen.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text.Length > 0))
				text.AppendLine("  " + label.name + ": " + label.text.Replace("\n", " "));
			foreach (RectTransform knob in screen.GetComponentsInChildren<RectTransform>().Where(t => t.name.EndsWith("Knob")))
				text.AppendLine("  " + knob.name + ": " + (knob.anchoredPosition.x > 0f ? "on" : "off"));
			var names = screen.GetComponentsInChildren<Button>().Where(b => b.enabled).Select(b =>
				buttons.Count(o => o.name == b.name) > 1 ? PathOf(b.transform.parent) + "/" + b.name : b.name);
			text.AppendLine("  buttons: " + string.Join(" ", names.Select(n => "[" + n + "]")));
		}
		return text.ToString();
	}
}

static class Program
{
	static int Main(string[] args)
	{
		string prefs = "game.prefs", server = null;
		bool adFill = true;
		for (int i = 0; i < args.Length; i++)
		{
			// An unknown argument, or a flag without its value, prints the usage and exits with
			// code 2.
			if (args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
			else if (args[i] == "--server" && i + 1 < args.Length)
				server = args[++i];
			else if (args[i] == "--no-ad-fill")
				adFill = false;
			else
			{
				Console.Error.WriteLine("Usage: dotnet run --project host -- [--prefs FILE] [--server URL] [--no-ad-fill]");
				return 2;
			}
		}
		Host.Start(prefs, server, adFill);
		Console.WriteLine("Avoid!! is running. Commands: show, click NAME, tap, wait SECONDS, back, type NAME TEXT, focus off, quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Input is echoed when redirected, so the transcript shows each command.
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			if (!Host.Execute(line))
				break;
		}
		// The prefs are saved on every way out of the loop: the quit command, end of input, or the
		// game quitting.
		PlayerPrefs.Save();
		Console.WriteLine("Bye.");
		return 0;
	}
}
