// Stand-in for the Unity engine (not Unity's code): clock, input, screen, application, log, PlayerPrefs,
// Resources, WWW, and the built-in components. There is no renderer and no sound: these keep and report values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button)
		{
			return held[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up[button];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		/// <summary>The host presses or releases a mouse button (a touch) for the next frame.</summary>
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed != held[button])
				(pressed ? down : up)[button] = true;
			held[button] = pressed;
		}

		/// <summary>The host presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void EndFrame()
		{
			Array.Clear(down);
			Array.Clear(up);
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 720 by 1280 (portrait) here, unlike Unity, where they
		/// report the actual screen or window size in pixels.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			// This only prints the address, unlike Unity, which hands the URL to the system to
			// open, usually in the browser.
			Console.WriteLine("[open URL] " + url);
		}

		public static void Quit()
		{
			PlayerLoop.QuitRequested = true;
		}

		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	/// <summary>Kept in a text file (key=value lines), written at the end of each frame that changed it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string path = "playerprefs.txt";
		static bool dirty;

		/// <summary>The file that holds the values; the host sets it.</summary>
		public static string FilePath
		{
			get { return path; }
			set
			{
				path = Path.GetFullPath(value);
				values = null;
			}
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int split = line.LastIndexOf('=');
							if (split > 0 && int.TryParse(line.Substring(split + 1), out int value))
								values[line.Substring(0, split)] = value;
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			dirty = true;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			dirty = true;
		}

		public static void Save()
		{
			if (!dirty)
				return;
			dirty = false;
			File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}

		/// <summary>
		/// The body is empty here, unlike Unity, which frees assets that nothing references any
		/// more and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>Posts the form when made and waits for the answer, so that runs repeat on the stand-in clock.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public WWW(string url, WWWForm form)
		{
			try
			{
				using var response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				// Only a thrown exception sets error here, so an answer with an HTTP error status
				// still fills text and leaves error null. Unity's WWW instead reports such a
				// status in error.
				error = e.Message;
			}
		}

		public string text { get; } = string.Empty;
		public string error { get; }
		public bool isDone { get { return true; } }

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60f;

		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>Viewport x and y (0 to 1) at distance z in front of the camera, by its field of view.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			var local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}

		public Vector2 GetTextureOffset(string name)
		{
			return offsets.TryGetValue(name, out Vector2 value) ? value : new Vector2(0f, 0f);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool instanced;

		/// <summary>The renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null)
				{
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					instanced = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public float speed = 1f;
		public AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The clip last started by Play or CrossFade.</summary>
		public string playing { get; private set; }

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		public AnimationClip GetClip(string name)
		{
			return this[name]?.clip;
		}

		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
				return false;
			playing = animation;
			return true;
		}

		public void CrossFade(string animation)
		{
			// This switches to the clip at once with no blending, unlike Unity, which fades it in
			// over a fade length of 0.3 seconds by default.
			Play(animation);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the name and length are kept here: channels and stream are ignored and no
			// sample data is held. Unity creates the clip with a sample buffer.
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>No sound card: playing is a span of the stand-in clock (unscaled, as audio is).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		float startsAt = float.MaxValue;

		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				return now >= startsAt && (loop || clip != null && now < startsAt + clip.length);
			}
		}

		public void Play()
		{
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay)
		{
			if (isActiveAndEnabled)
				startsAt = Time.realtimeSinceStartup + delay;
		}

		bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }

		internal override void Disabled()
		{
			startsAt = float.MaxValue;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public enum HorizontalWrapMode
	{
		Wrap
	}

	public enum VerticalWrapMode
	{
		Overflow
	}
}
