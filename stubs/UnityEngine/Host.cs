// A stand-in for the Unity engine: the host part that the start and the tests use to run frames,
// load scenes, set the mouse, touches and keys and make prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		private static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static List<Component> awakes;
		private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>scene builders by scene name</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI" };
		public static Vector3 mouse;
		public static bool button, key;
		public static Touch[] touches = new Touch[0];
		internal static bool buttonBefore;
		internal static string loadRequest;
		public static bool quit;
		/// <summary>what AudioSources played, "object: clip"</summary>
		public static List<string> played = new List<string>();
		/// <summary>the GUI labels of the last frame</summary>
		public static List<string> labels = new List<string>();
		public static event Action<string> eventSceneLoaded;

		public static GameObject[] Objects { get { return objects.ToArray(); } }

		public static GameObject Find(string name)
		{
			return objects.FindLast(g => g.name == name);
		}

		/// <summary>takes the object and all below it out of the scene: it waits to be instantiated</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.prefab = true;
			objects.Remove(g);
			foreach (Transform t in g.transform.children) Prefab(t.gameObject);
			return g;
		}

		/// <summary>destroys every object, kept ones too, and starts the clock anew</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			destroys.Clear();
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.realtimeSinceStartup = Time.time = Time.timeSinceLevelLoad = 0;
			button = buttonBefore = key = quit = false;
			touches = new Touch[0];
			loadRequest = null;
			played.Clear();
			labels.Clear();
		}

		/// <summary>destroys all but the kept objects and builds the named scene</summary>
		public static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.Log("no scene " + name);
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.keep) DestroyNow(g);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			awakes = new List<Component>();
			build();
			List<Component> list = awakes;
			awakes = null;
			foreach (Component c in list)
				if (!c.gameObject.prefab && !c.destroyed) Call(c, "Awake");
			if (eventSceneLoaded != null) eventSceneLoaded(name);
		}

		/// <summary>one frame: Start, OnMouseDown, Update, animations, OnGUI, destroys, a requested scene load</summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.realtimeSinceStartup += seconds;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
			RaycastHit hit;
			// Only OnMouseDown is sent, on the frame the left button goes down; Unity also sends
			// OnMouseEnter, OnMouseOver, OnMouseExit, OnMouseUp and OnMouseDrag.
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mouse), out hit, float.MaxValue, -1))
				foreach (Component c in hit.transform.gameObject.components.ToArray()) Call(c, "OnMouseDown");
			// No LateUpdate or FixedUpdate message is sent here; Unity sends both.
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled) Call(b, "Update");
			foreach (GameObject g in objects.ToArray())
			{
				Animation a = g.animation;
				if (a != null && a.enabled) a.Step(Time.deltaTime);
			}
			labels.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled) Call(b, "OnGUI");
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			buttonBefore = button;
			if (loadRequest != null)
			{
				string name = loadRequest;
				loadRequest = null;
				Load(name);
			}
		}

		/// <summary>sends a message to every behaviour of the scene</summary>
		public static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, message);
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// found by name at any access level, the most derived first
		private static void Call(Component c, string message)
		{
			if (c.destroyed) return;
			Type type = c.GetType();
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Awake(Component c)
		{
			if (awakes != null) awakes.Add(c);
			else if (!c.gameObject.prefab) Call(c, "Awake");
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				Call(c, "OnDestroy");
				c.destroyed = true;
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in g.components.ToArray()) Call(c, "OnDestroy");
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
			if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
		}

		// clones the hierarchy; fields that point into the original's hierarchy point into the clone's
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> added = new List<Component>();
			GameObject clone = CloneTree(original, map, added);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			foreach (Component c in added) Awake(c);
			return clone;
		}

		private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<Component> added)
		{
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.layer = original.layer;
			Transform from = original.transform, to = g.transform;
			to.lp = from.lp;
			to.le = from.le;
			to.ls = from.ls;
			map[original] = g;
			map[from] = to;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
				added.Add(n);
			}
			foreach (Transform child in from.children) CloneTree(child.gameObject, map, added).transform.parent = to;
			return g;
		}

		// as Unity serializes them: all of the engine's own fields, the public fields of the scripts
		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private script fields marked SerializeField are skipped here, though Unity
					// copies them on Instantiate.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && !f.IsPublic)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object m;
			if (o != null && map.TryGetValue(o, out m)) return m;
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			// Other reference values, such as instances of serializable classes, are shared
			// between original and clone here, where Unity gives the clone its own copy.
			return value;
		}
	}
}
