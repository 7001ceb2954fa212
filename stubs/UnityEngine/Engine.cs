// Stand-in for the Unity engine: the frame loop, the messages found by name, scenes, Resources,
// Instantiate and box triggers. Engine is its own class, the host's part of what Unity does: it
// registers the scenes and the Resources prefabs, steps frames and sets the input of the next one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Engine
	{
		class Timer
		{
			public Component owner;
			public float time;
			public bool needsActive;
			public Action action;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Component, Component)> overlaps = new HashSet<(Component, Component)>();
		internal static string pendingScene;
		internal static KeyCode? key;
		internal static bool mouse;
		internal static Touch[] touches = new Touch[0];

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// Keeps an asset out of the scene: it gets no messages and is never found.
		public static GameObject Prefab(GameObject asset)
		{
			roots.Remove(asset);
			return asset;
		}

		public static void AddResource(string path, GameObject asset) { resources[path] = Prefab(asset); }

		public static void Press(KeyCode pressed) { key = pressed; }

		public static void Click() { mouse = true; }

		public static void Touch(float height) { touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(0, height) } }; }

		// The active components of type T in the scene, in hierarchy order.
		public static IEnumerable<T> All<T>() { return roots.ToArray().SelectMany(root => root.GetComponentsInChildren<T>()); }

		// Drops every object, kept ones too, and every timer, and starts the clock again.
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DestroyNow(root, false);
			timers.Clear();
			destroyQueue.Clear();
			overlaps.Clear();
			pendingScene = null;
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Step()
		{
			if (pendingScene != null) Load();
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			List<Timer> due = timers.Where(t => t.time <= Time.time).OrderBy(t => t.time).ToList();
			timers.RemoveAll(due.Contains);

			var all = new List<Component>();
			foreach (GameObject root in roots.ToArray()) Collect(root, all);
			Physics(all);
			Start(all);
			foreach (Component c in all)
				if (c.on && c.started) Send(c, "Update");
			foreach (Timer t in due)
				if (!t.owner.destroyed && (!t.needsActive || t.owner.gameObject.activeInHierarchy)) Run(t.action);

			foreach (GameObject go in destroyQueue.ToArray()) DestroyNow(go, true);
			destroyQueue.Clear();
			// What this frame made gets its Start before the host's next input, as in Unity's next frame.
			Start(All<Component>());
			key = null;
			mouse = false;
			touches = new Touch[0];
		}

		static void Start(IEnumerable<Component> all)
		{
			foreach (Component c in all)
				if (c.on && !c.started) { c.started = true; Send(c, "Start"); }
		}

		static void Collect(GameObject go, List<Component> all)
		{
			if (!go.activeSelf) return;
			all.AddRange(go.components);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
		}

		// Removes every object that DontDestroyOnLoad did not keep, then builds the scene.
		static void Load()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject root in roots.ToArray())
				if (!root.keep) DestroyNow(root, true);
			scenes[name]();
			foreach (GameObject root in roots.ToArray())
				if (!root.live) Wake(root);
		}

		// Velocity moves each body; then two boxes that begin to overlap, one of them a trigger,
		// each hear of the other.
		static void Physics(List<Component> all)
		{
			foreach (Component c in all)
			{
				var body2D = c as Rigidbody2D;
				var body = c as Rigidbody;
				if (body2D != null && body2D.simulated) c.transform.localPosition += (Vector3)(body2D.velocity * Time.deltaTime);
				if (body != null) c.transform.localPosition += body.velocity * Time.deltaTime;
			}

			List<Component> shapes = all.Where(c => c.on && c.trigger != null).ToList();
			var now = new HashSet<(Component, Component)>();
			var entered = new List<(Component, Component)>();
			for (int i = 0; i < shapes.Count; i++)
				for (int j = i + 1; j < shapes.Count; j++)
				{
					if (!shapes[i].Touches(shapes[j])) continue;
					now.Add((shapes[i], shapes[j]));
					now.Add((shapes[j], shapes[i]));
					if (!overlaps.Contains((shapes[i], shapes[j]))) entered.Add((shapes[i], shapes[j]));
				}
			overlaps = now;
			foreach ((Component a, Component b) in entered)
			{
				SendAll(a.gameObject, a.trigger, b);
				SendAll(b.gameObject, b.trigger, a);
			}
		}

		// Awake, then OnEnable, for each component that has become active; OnDisable for each
		// that no longer is.
		internal static void Wake(GameObject go)
		{
			if (go.destroyed) return;
			go.live = true;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (active && !c.awoken) { c.awoken = true; Send(c, "Awake"); }
				bool on = active && (!(c is Behaviour) || ((Behaviour)c).enabled);
				if (c.awoken && on != c.on) { c.on = on; Send(c, on ? "OnEnable" : "OnDisable"); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void DestroyNow(GameObject go, bool notify)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, notify);
			foreach (Component c in go.components)
			{
				if (notify && c.on) Send(c, "OnDisable");
				if (notify && c.awoken) Send(c, "OnDestroy");
				c.on = false;
				c.destroyed = true;
			}
			go.destroyed = true;
			if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
		}

		internal static void Schedule(Component owner, float delay, bool needsActive, Action action)
		{
			timers.Add(new Timer { owner = owner, time = Time.time + delay, needsActive = needsActive, action = action });
		}

		internal static void Resume(Component owner, IEnumerator routine)
		{
			bool more = false;
			Run(() => more = routine.MoveNext());
			if (!more) return;
			var wait = routine.Current as WaitForSeconds;
			Schedule(owner, wait == null ? 0 : wait.seconds, true, () => Resume(owner, routine));
		}

		internal static void SendAll(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray()) Send(c, message, args);
		}

		// Calls the method of that name, public or not, that a script declares; nothing else hears.
		internal static void Send(Component c, string message, params object[] args)
		{
			if (!(c is MonoBehaviour)) return;
			var key = (c.GetType(), message, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method != null) Run(() => method.Invoke(c, args));
		}

		// As Unity does, an exception in a script is printed and the frame goes on.
		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		// Clones the whole hierarchy; every reference into it, arrays, button listeners and their
		// captured variables included, is pointed at the clone.
		internal static GameObject Clone(GameObject original)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>();
			GameObject clone = Copy(original, map);
			clone.name = original.name + "(Clone)";
			foreach (object copy in map.Values.ToArray())
				if (copy is Component && !(copy is Transform)) Remap(copy, map);
			Wake(clone);
			return clone;
		}

		static GameObject Copy(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag };
			go.SetActive(source.activeSelf);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)memberwiseClone.Invoke(c, null);
				copy.awoken = copy.on = copy.started = false;
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map).transform.SetParent(go.transform);
			return go;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void Remap(object copy, Dictionary<object, object> map)
		{
			for (Type t = copy.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsInitOnly) field.SetValue(copy, Mapped(field.GetValue(copy), map));
		}

		static object Mapped(object value, Dictionary<object, object> map)
		{
			object found;
			if (value == null) return null;
			if (map.TryGetValue(value, out found)) return found;
			var call = value as Delegate;
			if (call != null)
			{
				object target = Mapped(call.Target, map);
				return target == call.Target ? call : Delegate.CreateDelegate(call.GetType(), target, call.Method);
			}
			var unityEvent = value as UnityEvent;
			if (unityEvent != null) return new UnityEvent { calls = unityEvent.calls.Select(a => (Action)Mapped(a, map)).ToList() };
			var array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Mapped(array.GetValue(i), map), i);
				return array;
			}
			if (value.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
			{
				object closure = memberwiseClone.Invoke(value, null);
				map[value] = closure;
				Remap(closure, map);
				return closure;
			}
			return value;
		}
	}
}
