// Stand-in for the Unity engine, which cannot run here: a scene is a tree of GameObjects in memory,
// run frame by frame with the engine's life cycle. No rendering, physics or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be destroyed here, and passing a component throws an
		/// InvalidCastException, unlike Unity, which removes just that component.
		/// </summary>
		public static void Destroy(Object o) => Engine.doomed.Add((GameObject)o);
		/// <summary>
		/// A component here throws an InvalidCastException, unlike Unity, which keeps the
		/// component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

		/// <summary>
		/// Copies the object with its children and components; fields that point inside the original
		/// point inside the copy.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
			// Only fields that hold an Object directly are redirected, so references inside arrays
			// or lists still point at the original, unlike Unity, which remaps those too.
			foreach (MonoBehaviour m in map.Values.OfType<MonoBehaviour>())
				for (Type t = m.GetType(); t.Namespace != "UnityEngine"; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(m) is Object o && map.ContainsKey(o))
							f.SetValue(m, map[o]);
			Engine.Wake(copy);
			return (T)map[original];
		}

		static GameObject Clone(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			// Every copied child also gets the (Clone) suffix, unlike Unity, which adds it only to
			// the root of the copy.
			var c = new GameObject(go.name + "(Clone)") { tag = go.tag, activeSelf = go.activeSelf };
			c.transform.parent = parent;
			c.transform.localPosition = go.transform.localPosition;
			c.transform.localEulerAngles = go.transform.localEulerAngles;
			map[go] = c;
			map[go.transform] = c.transform;
			foreach (Component k in go.components.Skip(1)) {
				// This is a shallow copy: arrays and lists are shared with the original and
				// private fields are copied as well, unlike Unity, which copies only serialized
				// fields, and by value.
				var n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				if (n is MonoBehaviour m) {
					m.awoken = m.isOn = m.started = false;
					m.routines = new List<Routine>();
				}
				c.components.Add(n);
				map[k] = n;
			}
			foreach (Transform child in go.transform.children.ToArray())
				Clone(child.gameObject, c.transform, map);
			return c;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive objects are searched too, unlike Unity, whose default overload skips components
		/// on inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() => Engine.Tree(this).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

		public void SendMessage(string method) => Send(method);
		public void SendMessage(string method, object value) => Send(method, value);

		void Send(string method, params object[] args)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Call(c, method, args) != Engine.Missing;
			if (!received)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Finds an active object by name, or by a 'Parent/Child' path.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return Engine.Live().FirstOrDefault(g => {
				Transform t = g.transform;
				for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
					if (t is null || t.gameObject.name != names[i])
						return false;
				return true;
			});
		}

		/// <summary>
		/// A tag that is not defined gives null here and an empty array below, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string method) => gameObject.SendMessage(method);
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];

		public Vector3 position {
			// World position is the plain sum of local positions, and parent rotation and scale
			// are ignored, unlike Unity.
			get => up is null ? localPosition : up.position + localPosition;
			set => localPosition = up is null ? value : value - up.position;
		}

		/// <summary>
		/// Setting the parent keeps localPosition, so the world position moves, unlike Unity, whose
		/// parent setter keeps the world position.
		/// </summary>
		public Transform parent {
			get => up;
			set {
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled {
			get => on;
			set {
				on = value;
				Engine.Wake(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;
		internal List<Routine> routines = new List<Routine>();

		public static void print(object message) => Debug.Log(message);

		public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Engine.Call(this, method), method);

		public void StartCoroutine(IEnumerator routine, string method = null)
		{
			var r = new Routine { run = routine, name = method };
			// The first step runs even on an inactive object, unlike Unity, which logs an error
			// there and does not start the coroutine.
			if (r.Step())
				routines.Add(r);
		}

		public void StopCoroutine(string method) => routines.RemoveAll(r => r.name == method);
	}

	internal class Routine
	{
		public IEnumerator run;
		public string name;
		public int frame;
		public float time;

		// Runs to the next yield; null and WaitForFixedUpdate wait a frame, WaitForSeconds game time.
		public bool Step()
		{
			if (!run.MoveNext())
				return false;
			frame = Engine.frame + 1;
			time = run.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}
	}

	/// <summary>
	/// The host side, not Unity API: scene builders, frames, and the app going to the background.
	/// </summary>
	public static class Engine
	{
		public const float Step = 1 / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Action> later = new List<Action>();
		internal static readonly object Missing = new object();
		internal static int frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;

		public static IEnumerable<GameObject> Roots => objects.Where(g => g.transform.parent is null).ToList();

		public static void Scene(string name, Action build) => scenes[name] = build;

		/// <summary>
		/// Destroys what DontDestroyOnLoad did not keep, then builds the scene; Awake and OnEnable wait
		/// until every object is created and wired.
		/// </summary>
		public static void Load(string name)
		{
			foreach (GameObject g in Roots.Where(g => !g.kept))
				Kill(g);
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject g in Roots)
				Wake(g);
		}

		/// <summary>
		/// Runs the frames of that much game time at a time scale of 1.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Step); i++)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> now = later;
			later = new List<Action>();
			now.ForEach(a => a());
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live.Where(b => b.isOn && !b.started)) {
				b.started = true;
				if (Call(b, "Start") is IEnumerator e)
					b.StartCoroutine(e);
			}
			live.ForEach(b => Send(b, "Update"));
			foreach (MonoBehaviour b in live)
				foreach (Routine r in b.routines.ToArray())
					if (b.gameObject.activeInHierarchy && b.routines.Contains(r) && frame >= r.frame && Time.time + 1e-4f >= r.time && !r.Step())
						b.routines.Remove(r);
			live.ForEach(b => Send(b, "LateUpdate"));
			doomed.ForEach(Kill);
			doomed.Clear();
		}

		public static void Pause(bool paused) => Behaviours().ForEach(b => Send(b, "OnApplicationPause", paused));

		/// <summary>
		/// A fresh start for a test: no objects, cleared PlayerPrefs, time and services.
		/// </summary>
		public static void Reset()
		{
			objects.ToList().ForEach(Kill);
			doomed.Clear();
			later.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Social.Reset();
			Billing.paid = false;
			Billing.owned.Clear();
		}

		internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
		static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

		static void Send(MonoBehaviour b, string method, params object[] args)
		{
			if (b.isOn)
				Call(b, method, args);
		}

		/// <summary>
		/// Brings each script of the tree in line with its object: Awake once active, OnEnable and
		/// OnDisable as it turns on and off; coroutines stop when the object goes inactive.
		/// </summary>
		internal static void Wake(GameObject root)
		{
			if (building)
				return;
			foreach (MonoBehaviour b in Tree(root).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
				bool active = b.gameObject.activeInHierarchy && !b.gameObject.destroyed;
				if (active && !b.awoken) {
					b.awoken = true;
					Call(b, "Awake");
				}
				if (!active)
					b.routines.Clear();
				if (b.isOn != (active && b.enabled)) {
					b.isOn = !b.isOn;
					Call(b, b.isOn ? "OnEnable" : "OnDisable");
				}
			}
		}

		static void Kill(GameObject g)
		{
			foreach (GameObject c in Tree(g))
				foreach (Object o in c.components.Append<Object>(c))
					o.destroyed = true;
			Wake(g);
			objects.RemoveAll(o => o.destroyed);
			g.transform.parent = null;
		}

		/// <summary>
		/// Calls a method by name, private ones too, as the engine does; an exception is logged and
		/// the run goes on.
		/// </summary>
		internal static object Call(object target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null)
				return Missing;
			ParameterInfo[] ps = m.GetParameters();
			try {
				for (int i = 0; i < args.Length; i++)
					args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Debug.LogError(e);
				return null;
			}
		}
	}
}
