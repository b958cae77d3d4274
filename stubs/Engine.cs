// Stand-in for the Unity engine: the frame loop, scenes, time, input, PlayerPrefs and the other
// engine services the scripts call. Engine is the host's side: it registers the scenes, which the
// host builds in code, and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public Action action; public float at; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float at; public int frame; }

		internal static readonly List<GameObject> all = new List<GameObject>(), built = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		internal static bool building;
		static string nextScene;
		internal static string activeScene = "";
		public static int Errors;
		public static bool Quit;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// A template that takes no part in the frame loop, for Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		// The objects of the scenes that are active, in the order they were made.
		internal static IEnumerable<GameObject> Live() { return all.Where(g => g.live && g.activeInHierarchy); }

		public static IEnumerable<GameObject> Roots() { return Live().Where(g => g.transform.parent == null).ToArray(); }

		// Presses a key or button for the next frame.
		public static void Press(string key) { pressed.Add(key); }

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
		}

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else nextScene = name;
		}

		internal static AsyncOperation LoadAsync(string name)
		{
			var op = new AsyncOperation { scene = name };
			if (scenes.ContainsKey(name)) loads.Add(op);
			else RequestScene(name);
			return op;
		}

		public static void Frame()
		{
			if (nextScene != null) LoadNow();
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			Behaviour[] list = Live().SelectMany(g => g.GetComponents<Behaviour>()).ToArray();
			foreach (Behaviour b in list)
				if (!b.started && b.enabledState && !b.destroyed) { b.started = true; Call(b, "Start", null, false); }
			// FixedUpdate runs exactly once a frame here, just before Update. Unity runs it zero
			// or more times a frame, as the fixed timestep requires.
			Each(list, "FixedUpdate");
			Each(list, "Update");
			RunTimers();
			RunRoutines();
			Each(list, "LateUpdate");
			pressed.Clear();
			foreach (AsyncOperation op in loads.ToArray())
			{
				// Progress grows 0.05 a frame and stops at 0.9, where isDone is set and the scene
				// loads at the start of the next frame. A finished load in Unity reports a
				// progress of 1.
				op.progress = Math.Min(0.9f, op.progress + 0.05f);
				if (op.progress >= 0.9f) { loads.Remove(op); nextScene = op.scene; op.isDone = true; }
			}
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void Each(Behaviour[] list, string step)
		{
			foreach (Behaviour b in list)
				if (b.started && b.enabledState && !b.destroyed) Call(b, step, null, false);
		}

		static void LoadNow()
		{
			string name = nextScene;
			nextScene = null;
			foreach (GameObject g in all.ToArray())
				if (g.transform.parent == null && !g.persistent) DestroyNow(g);
			activeScene = name;
			built.Clear();
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject g in built.ToArray())
				if (g.transform.parent == null && g.live && g.activeInHierarchy) Activate(g);
		}

		internal static void After(float seconds, Action action) { timers.Add(new Timer { action = action, at = Time.time + seconds }); }

		static void RunTimers()
		{
			foreach (Timer t in timers.Where(t => t.at <= Time.time + 1e-4f).OrderBy(t => t.at).ToArray())
			{
				if (!timers.Remove(t)) continue;
				if (t.action != null) t.action();
				else if (t.owner != null) Call(t.owner, t.method, null, false);
			}
		}

		// Runs a coroutine to its next yield; it ends with its owner's object.
		internal static void Step(Routine r)
		{
			routines.Remove(r);
			// Starting a coroutine on an inactive object does nothing here, not even a log, where
			// Unity logs an error.
			if (r.owner == null || !r.owner.gameObject.activeInHierarchy) return;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) return;
			r.wait = r.body.Current;
			r.frame = Time.frameCount;
			r.at = Time.time + (r.wait is WaitForSeconds w ? w.seconds : 0f);
			routines.Add(r);
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame >= Time.frameCount || r.at > Time.time + 1e-4f) continue;
				if (r.wait is AsyncOperation op && !op.isDone) continue;
				Step(r);
			}
		}

		// Awake and OnEnable for an object that has become active, then for its active children.
		internal static void Activate(GameObject go)
		{
			foreach (Behaviour b in go.GetComponents<Behaviour>())
				if (go.activeInHierarchy) Wake(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active && go.activeInHierarchy) Activate(child.gameObject);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			if (b.enabled && !b.enabledState && !b.destroyed && b.gameObject.activeInHierarchy) { b.enabledState = true; Call(b, "OnEnable", null, false); }
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.enabledState) return;
			b.enabledState = false;
			Call(b, "OnDisable", null, false);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Behaviour b in go.GetComponents<Behaviour>()) Disable(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Deactivate(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				all.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else
			{
				var c = (Component)o;
				// Only OnDisable is called here. Unity also calls OnDestroy on each destroyed
				// script, which never happens in this stub.
				if (c is Behaviour b) Disable(b);
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			timers.RemoveAll(t => t.owner == (object)o);
		}

		// Calls a method by name, private ones too; an exception is logged and the game goes on.
		internal static bool Call(object target, string name, object arg, bool hasArg)
		{
			MethodInfo m = Method(target.GetType(), name, hasArg);
			if (m == null) return false;
			try { m.Invoke(target, hasArg ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		static MethodInfo Method(Type type, string name, bool hasArg)
		{
			if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (hasArg ? 1 : 0));
			return methods[(type, name, hasArg)] = found;
		}

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { active = source.active, tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies what Unity serializes: every field of the engine's own components, the public and
		// [SerializeField] fields of scripts. References into the original point into the copy.
		internal static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			bool engine = source.GetType().Assembly == typeof(Engine).Assembly && !(source is iTween);
			for (Type t = source.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))
						f.SetValue(copy, CloneValue(f.GetValue(source), map));
			if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
		}

		static object CloneValue(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && !(value is Array))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CloneValue(item, map));
				return copy;
			}
			// A dictionary field gets a new dictionary holding the same entries, while Unity does
			// not serialize dictionaries, so its clone keeps whatever the field initializer made.
			if (value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
			// Any other class instance is shared with the original here, where Unity deep-copies a
			// [Serializable] class and leaves any other class at its initial value.
			return value;
		}

		// Ends every object and pending call, for a fresh start in the same process.
		public static void Reset()
		{
			foreach (GameObject g in all.ToArray()) DestroyNow(g);
			all.Clear();
			toDestroy.Clear();
			timers.Clear();
			routines.Clear();
			loads.Clear();
			pressed.Clear();
			nextScene = null;
			activeScene = "";
			Time.frameCount = 0;
			Time.time = 0f;
			PlayerPrefs.values.Clear();
			Errors = 0;
			Quit = false;
		}

		// PlayerPrefs in a plain text file: a line a key, "type<TAB>key<TAB>value".
		public static void LoadPrefs(string path)
		{
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t', 3);
				if (p.Length < 3) continue;
				PlayerPrefs.values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : (object)p[2];
			}
		}

		public static void SavePrefs(string path)
		{
			File.WriteAllLines(path, PlayerPrefs.values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value));
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 s, so Time.time is frameCount times 0.02, which puts
		/// frame 50 at 1 s. Unity's deltaTime is the measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape, F }

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return Engine.pressed.Contains(key.ToString()); }
		public static bool GetButtonDown(string buttonName) { return Engine.pressed.Contains(buttonName); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Engine.Errors++; Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Engine.Errors++; Console.WriteLine("Exception: " + exception); }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string productName = "Sniper";
		/// <summary>
		/// Nothing stops after Quit here apart from setting Engine.Quit, where Unity closes the
		/// application.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit = true; }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadAsync(levelName); }
	}

	public static class SystemInfo
	{
		// Video memory in MB; the host sets it.
		public static int graphicsMemorySize { get; set; } = 1024;
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
