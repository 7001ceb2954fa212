// Stand-in for the Unity engine (UnityEngine): objects, game objects and components, as far as the
// game's scripts use them. Engine.cs holds the frame loop that sends their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// Unity's truth test: false for null and for a destroyed object.
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a is null || b is null ? !a == !b : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original) { return Engine.Clone(original); }

		// Destroyed at the end of the frame.
		public static void Destroy(GameObject obj) { Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(GameObject target) { target.keep = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		// live: its scene has been built (or it was cloned), so it gets messages.
		internal bool live, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Engine.roots.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (live) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (live) Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// This object first, then its children depth first; inactive objects are skipped.
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (activeInHierarchy) Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf) Collect(child.gameObject, found);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }
	}

	public class Component : Object
	{
		internal bool awoken, on, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

		// The message a collider sends when it begins to overlap another, and the test for it.
		internal virtual string trigger { get { return null; } }
		internal virtual bool Touches(Component other) { return false; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; if (gameObject.live) Engine.Wake(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs even while the object is inactive, as long as it is not destroyed.
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, time, false, () => Engine.Send(this, methodName));
		}

		// Runs to its first yield now; `yield return null` resumes next frame and WaitForSeconds
		// on scaled time. It stops when the object is deactivated or destroyed.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;
		public Transform parent { get; private set; }

		// Parent position plus local position: no rotation or scale is carried down.
		public Vector3 position
		{
			get { return parent is null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent is null ? value : value - parent.position; }
		}

		public void SetParent(Transform newParent)
		{
			if (parent is null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
			parent = newParent;
			if (parent is null) Engine.roots.Add(gameObject); else parent.children.Add(this);
			if ((parent is null ? gameObject : parent.gameObject).live) Engine.Wake(gameObject);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
