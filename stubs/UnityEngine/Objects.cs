// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, MonoBehaviour and
// Transform, with Unity's activation rules. Not the engine: the host (Host.cs) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }
		/// <summary>
		/// Only a null reference counts as false or as equal to null here; Unity also treats a
		/// destroyed object that way.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);

		/// <summary>
		/// Casts the original to GameObject, so passing a component throws here, whereas Unity
		/// clones that component's object and returns the copied component; the overload below
		/// casts the same way.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).cloneTree();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).cloneTree();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool self = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => self; set => SetActive(value); }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			self = value;
			if (was == activeInHierarchy) return;
			if (value) Host.activate(this);
			else Host.deactivated();
		}

		internal IEnumerable<GameObject> tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.tree()));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Host.serializerDefaults(c);
			components.Add(c);
			if (Host.loaded && activeInHierarchy) Host.wake(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public void SendMessage(string method) => Host.send(this, method, null);
		public void SendMessage(string method, object value) => Host.send(this, method, value);

		/// <summary>An active object by name, or by a path of names from a root.</summary>
		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			foreach (var go in all.Where(g => g.name == parts[0] && g.activeInHierarchy).ToList())
			{
				var t = go.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>Instantiate: the hierarchy with copies of its components, named "NAME(Clone)".</summary>
		internal GameObject cloneTree()
		{
			var map = new Dictionary<Object, Object>();
			var copy = copyTree(null, map);
			copy.name = name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
				((Component)pair.Value).copyFrom((Component)pair.Key, map);
			if (Host.loaded && copy.activeInHierarchy) Host.activate(copy);
			return copy;
		}

		GameObject copyTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { self = self };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.setParent(parent);
			foreach (var c in components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var child in transform.children) child.gameObject.copyTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal bool awake, started;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);

		/// <summary>Called when the object becomes active, before the scripts wake.</summary>
		internal virtual void activated() { }

		/// <summary>Instantiate's copy: public fields, references inside the copied hierarchy pointing at the copies.</summary>
		internal virtual void copyFrom(Component original, Dictionary<Object, Object> map)
		{
			foreach (var f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// A MonoBehaviour gets only its public fields copied, while Unity also copies
				// private fields marked SerializeField; lists and arrays are shared by reference
				// with the original here, where Unity gives the copy its own.
				if (f.IsNotSerialized || !f.IsPublic && (this is MonoBehaviour || f.DeclaringType == typeof(Component))) continue;
				var v = f.GetValue(original);
				f.SetValue(this, v is Object o && map.TryGetValue(o, out var m) ? m : v);
			}
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Host.startCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, scale = Vector3.one, euler;
		Quaternion localRot = Quaternion.identity;
		bool eulerKnown = true;

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Quaternion localRotation { get => localRot; set { localRot = value; eulerKnown = false; } }

		public Vector3 localEulerAngles
		{
			get => eulerKnown ? euler : localRot.eulerAngles;
			set { euler = value; localRot = Quaternion.Euler(value); eulerKnown = true; }
		}

		Vector3 lossyScale => parent == null ? scale : Vector3.Scale(parent.lossyScale, scale);

		public Quaternion rotation
		{
			get => parent == null ? localRot : parent.rotation * localRot;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => parent == null ? localEulerAngles : rotation.eulerAngles;
			set { if (parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get => parent == null ? localPos : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPos);
			set
			{
				if (parent == null) { localPos = value; return; }
				var p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				var s = parent.lossyScale;
				localPos = new Vector3(div(p.x, s.x), div(p.y, s.y), div(p.z, s.z));
			}
		}

		static float div(float a, float b) => b == 0 ? 0 : a / b;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				var s = lossyScale;
				setParent(value);
				position = p;
				rotation = r;
				var ps = value == null ? Vector3.one : value.lossyScale;
				scale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		internal void setParent(Transform p)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}

		/// <summary>A child by a path of names, inactive children too.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) => Find(path);

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

		internal override void copyFrom(Component original, Dictionary<Object, Object> map)
		{
			var t = (Transform)original;
			localPos = t.localPos;
			scale = t.scale;
			localRot = t.localRot;
			euler = t.euler;
			eulerKnown = t.eulerKnown;
		}
	}
}
