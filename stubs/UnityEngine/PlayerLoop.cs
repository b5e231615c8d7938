// Stand-in for the Unity engine (not Unity's code): the player loop in Unity's order, scene loading,
// Instantiate and Destroy. The host program registers scenes and assets and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	class Invocation
	{
		internal MonoBehaviour owner;
		internal MethodInfo method;
		internal float at;
	}

	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int, bool), MethodInfo> methods = new Dictionary<(Type, string, int, bool), MethodInfo>();
		internal static string activeScene = string.Empty, pendingScene;
		static int suspended;
		static float fixedTime;

		internal static bool Suspended { get { return suspended > 0; } }

		/// <summary>Set by Application.Quit; the host ends its loop.</summary>
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Builds an asset (a prefab or a texture) that Resources.Load answers; it gets no messages.</summary>
		public static void RegisterAsset(string path, Func<Object> build)
		{
			suspended++;
			Object asset = build();
			suspended--;
			if (asset is GameObject go)
				foreach (GameObject part in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
				{
					part.asset = true;
					objects.Remove(part);
				}
			Resources.assets[path] = asset;
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(go => !go.destroyed).ToArray();
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			return Live().SelectMany(go => go.components.OfType<Behaviour>()).ToArray();
		}

		static bool Running(Behaviour b)
		{
			return !b.destroyed && b.enabledValue && b.gameObject.activeInHierarchy;
		}

		/// <summary>Unloads the scene (all but the objects kept by DontDestroyOnLoad) and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in Live().Where(go => go.transform.parent == null && !go.keep))
				DestroyNow(go);
			int first = objects.Count;
			activeScene = name;
			suspended++;
			build();
			suspended--;
			foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null).ToArray())
				AwakeTree(go);
			ProcessDestroyQueue();
		}

		/// <summary>One frame of the given length on the stand-in clock.</summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			foreach (Behaviour b in Behaviours().Where(b => Running(b) && !b.started))
			{
				b.started = true;
				b.Message("Start");
			}
			// The catch-up loop has no ceiling, so one long frame runs every fixed step it covers,
			// unlike Unity, which clamps a frame's time to Time.maximumDeltaTime.
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour b in Behaviours().Where(b => Running(b) && b.started))
					b.Message("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			foreach (Behaviour b in Behaviours().Where(b => Running(b) && b.started))
				b.Message("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (!i.owner)
					invokes.Remove(i);
				else if (Time.time >= i.at)
				{
					invokes.Remove(i);
					Call(i.owner, i.method, new object[0]);
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner)
					coroutines.Remove(c);
				else if (c.frame < Time.frameCount && Time.time >= c.resumeAt && coroutines.Contains(c))
				{
					c.frame = Time.frameCount;
					if (!Step(c))
						coroutines.Remove(c);
				}
			}
			foreach (Behaviour b in Behaviours().Where(b => Running(b) && b.started))
				b.Message("LateUpdate");
			ProcessDestroyQueue();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			PlayerPrefs.Save();
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationFocus to every active script, as when the app gains or loses focus.</summary>
		public static void Focus(bool hasFocus)
		{
			foreach (Behaviour b in Behaviours().Where(Running))
				b.Message("OnApplicationFocus", hasFocus);
		}

		/// <summary>Destroys every object and clears the clock, input and queues (a new start of the player).</summary>
		public static void Reset()
		{
			foreach (GameObject go in Live().Where(go => go.transform.parent == null))
				DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingScene = null;
			activeScene = string.Empty;
			QuitRequested = false;
			Time.time = Time.realtimeSinceStartup = fixedTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.EndFrame();
			Input.SetMouseButton(0, false);
			Input.EndFrame();
		}

		internal static void ProcessDestroyQueue()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is Component c && !(obj is Transform))
			{
				if (c is Behaviour b)
				{
					Deactivate(b, true);
					if (b.awoken)
						b.Message("OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			// A Transform that reaches here takes its whole GameObject and its children with it,
			// unlike Unity, which refuses to destroy a Transform and logs an error.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			if (go.activeInHierarchy)
				DeactivateTree(go);
			foreach (GameObject part in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray())
			{
				foreach (Behaviour b in part.components.OfType<Behaviour>().Where(b => b.awoken))
					b.Message("OnDestroy");
				foreach (Component part2 in part.components)
					part2.destroyed = true;
				part.destroyed = true;
				objects.Remove(part);
			}
			if (go.transform.parentTransform != null)
				go.transform.parentTransform.children.Remove(go.transform);
			go.transform.parentTransform = null;
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (Suspended || go.asset || go.destroyed || was == go.activeInHierarchy)
				return;
			if (was)
				DeactivateTree(go);
			else
				AwakeTree(go);
		}

		static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
				Activate(b);
			foreach (Transform child in go.transform.children.ToArray())
				AwakeTree(child.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
				Deactivate(b, true);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					DeactivateTree(child.gameObject);
		}

		internal static void Activate(Behaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				b.Message("Awake");
			}
			if (b.enabledValue && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enableCalled = true;
				b.Message("OnEnable");
			}
		}

		internal static void Deactivate(Behaviour b, bool gameObjectInactive)
		{
			if (gameObjectInactive)
				coroutines.RemoveAll(c => c.owner == b);
			if (!b.enableCalled)
				return;
			b.enableCalled = false;
			b.Message("OnDisable");
		}

		internal static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			// Only WaitForSeconds delays the routine; any other yielded value, a Coroutine
			// included, resumes it on the next frame, unlike Unity, which waits for a yielded
			// Coroutine to finish.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			return true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters, bool includeStatic)
		{
			var key = (type, name, parameters, includeStatic);
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | (includeStatic ? BindingFlags.Static : 0);
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[key] = found;
		}

		internal static void Call(object target, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(method.IsStatic ? null : target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			suspended++;
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			suspended--;
			AwakeTree(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
					((Behaviour)nc).enabledValue = b.enabledValue;
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Unity copies the serialized fields: all of the engine's own, the public ones of scripts.
		static void CopyFields(object source, object copy, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				// Private script fields marked SerializeField are skipped here, unlike Unity,
				// which copies them on Instantiate.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engine || f.IsPublic) && !f.IsNotSerialized && !f.IsInitOnly)
						f.SetValue(copy, Remap(f.GetValue(source), map));
			}
		}

		internal static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object && map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Array array)
			{
				var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue(Remap(array.GetValue(i), map), i);
				return result;
			}
			if (value is UnityEventBase e)
				return e.Clone(v => Remap(v, map));
			// Any other value, such as a List or a serializable class, is shared by reference
			// between original and copy, unlike Unity, which serializes it into a fresh instance.
			return value;
		}
	}
}
