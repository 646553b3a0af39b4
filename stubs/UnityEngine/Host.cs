// Stand-in for the Unity player (UnityEngine): it loads the objects a host program has built, runs frames
// on a fixed simulated clock, delivers SendMessage and runs coroutines; also Time, Input, Screen,
// Application and Debug, whose output goes to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>What Unity itself does for a game: the host program calls these.</summary>
	public static class Host
	{
		public const int framesPerSecond = 60;
		internal static bool loaded;
		internal static int frame;
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>True once Application.Quit was called: the host ends its run.</summary>
		public static bool quit { get; internal set; }

		/// <summary>Forgets every object, prefab, coroutine and saved value held in memory.</summary>
		public static void Reset()
		{
			GameObject.all.Clear();
			coroutines.Clear();
			pending.Clear();
			released.Clear();
			Resources.cache.Clear();
			PlayerPrefs.values = null;
			loaded = quit = false;
			frame = 0;
		}

		/// <summary>Keeps a built object out of the scene, for Resources.Load and Instantiate.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefab.prefab = true;
			Resources.cache[path] = prefab;
		}

		/// <summary>Loads the scene: Awake on every component of each active object, then Main, then OnEnable.</summary>
		public static void Load()
		{
			loaded = true;
			var list = live();
			foreach (var c in list) { c.activated(); c.awake = true; call(c, "Awake"); }
			foreach (var c in list) call(c, "Main");
			foreach (var c in list) if (c.gameObject.activeInHierarchy) call(c, "OnEnable");
		}

		/// <summary>The object's components, as the inspector lists them.</summary>
		public static Component[] ComponentsOf(GameObject go) => go.components.ToArray();

		public static void ReleaseKey(KeyCode key) => pending.Add(key);

		/// <summary>A touch on the object: OnMouseDown, then OnMouseUp.</summary>
		public static void Touch(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToList()) call(c, "OnMouseDown");
			foreach (var c in go.components.ToList()) call(c, "OnMouseUp");
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * framesPerSecond) && !quit; i++) Step();
		}

		/// <summary>One frame: Start, physics, FixedUpdate, Update, coroutines, then OnWillRenderObject.</summary>
		public static void Step()
		{
			frame++;
			released.Clear();
			released.UnionWith(pending);
			pending.Clear();
			List<Component> fresh;
			while ((fresh = live().Where(c => !c.started).ToList()).Count > 0)
				foreach (var c in fresh) { c.started = true; call(c, "Start"); }
			var list = live();
			Physics.step(list);
			foreach (var name in new[] { "FixedUpdate", "Update" })
				foreach (var c in list) if (c.started && c.gameObject.activeInHierarchy) call(c, name);
			foreach (var co in coroutines.ToList()) if (!co.done && co.steppedFrame < frame && ready(co)) step(co);
			list = live();
			Camera.current = list.OfType<Camera>().FirstOrDefault();
			if (Camera.current != null)
				foreach (var r in list.OfType<Renderer>()) foreach (var c in r.gameObject.components.ToList()) call(c, "OnWillRenderObject");
		}

		static List<Component> live() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

		internal static void wake(Component c)
		{
			c.activated();
			if (!c.awake) { c.awake = true; call(c, "Awake"); call(c, "Main"); }
			call(c, "OnEnable");
		}

		internal static void activate(GameObject go)
		{
			if (!loaded) return;
			foreach (var g in go.tree().ToList()) if (g.activeInHierarchy) foreach (var c in g.components.ToList()) wake(c);
		}

		/// <summary>A deactivated object's coroutines stop.</summary>
		internal static void deactivated()
		{
			foreach (var co in coroutines.Where(co => !co.owner.gameObject.activeInHierarchy)) co.done = true;
			coroutines.RemoveAll(co => co.done);
		}

		/// <summary>As Unity's serializer leaves a script: public strings "", public [Serializable] classes new.</summary>
		internal static void serializerDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				var t = f.FieldType;
				if (f.GetValue(c) != null) continue;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsClass && !t.IsArray && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		static MethodInfo method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var m))
			{
				for (var t = type; m == null && t != typeof(Component); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls the script's method of that name, public or not; an IEnumerator starts as a coroutine.</summary>
		internal static bool call(Component c, string name, object value = null)
		{
			var m = method(c.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object result;
			try { result = m.Invoke(c, ps.Length == 0 ? null : new[] { convert(value, ps[0].ParameterType) }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) startCoroutine((MonoBehaviour)c, routine);
			return true;
		}

		static object convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		internal static void send(GameObject go, string method, object value)
		{
			bool found = false;
			if (go.activeInHierarchy)
				foreach (var c in go.components.ToList()) found |= call(c, method, value);
			if (!found) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			step(co);
			return co;
		}

		static bool ready(Coroutine co) => co.waitingOn switch
		{
			WaitForSeconds _ => Time.time >= co.resumeAt,
			WWW www => www.finish(),
			Coroutine other => other.done,
			_ => true,
		};

		/// <summary>Runs to the next yield; a nested IEnumerator runs to its end first.</summary>
		static void step(Coroutine co)
		{
			co.steppedFrame = frame;
			while (co.stack.Count > 0 && !co.done)
			{
				var top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.waitingOn = top.Current;
				if (top.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time => Host.frame / (float)Host.framesPerSecond;
		public static float deltaTime => 1f / Host.framesPerSecond;
	}

	public enum KeyCode { None, Space, Escape }

	public static class Input
	{
		/// <summary>True in the frame the host released the key.</summary>
		public static bool GetKeyUp(KeyCode key) => Host.released.Contains(key);
	}

	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class Application
	{
		public static string version => "1.0";
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get; set; } = "save";
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
