// Stand-in for the Unity engine's built-in components: plain bodies and boxes instead of real
// physics, an Animator that only fires the events of its triggers, and silent audio and sprites.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool simulated = true;

		// A force on a body of mass 1 over one fixed step of 0.02 s.
		public void AddForce(Vector2 force) { velocity += force * 0.02f; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force) { velocity += force * 0.02f; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal override string trigger { get { return "OnTriggerEnter2D"; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override bool Touches(Component other)
		{
			var box = other as BoxCollider2D;
			if (box == null || !(isTrigger || box.isTrigger)) return false;
			Vector3 d = transform.position - box.transform.position;
			return Math.Abs(d.x) * 2 < size.x + box.size.x && Math.Abs(d.y) * 2 < size.y + box.size.y;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal override string trigger { get { return "OnTriggerEnter"; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override bool Touches(Component other)
		{
			var box = other as BoxCollider;
			if (box == null || !(isTrigger || box.isTrigger)) return false;
			Vector3 d = transform.position - box.transform.position;
			return Math.Abs(d.x) * 2 < size.x + box.size.x && Math.Abs(d.y) * 2 < size.y + box.size.y && Math.Abs(d.z) * 2 < size.z + box.size.z;
		}
	}

	public class Animator : Behaviour
	{
		readonly List<(string trigger, float delay, string message)> events = new List<(string, float, string)>();

		// An animation event: the trigger's clip sends the message to its object after the delay.
		public void AddEvent(string trigger, float delay, string message) { events.Add((trigger, delay, message)); }

		public void SetTrigger(string name)
		{
			foreach (var e in events)
				if (e.trigger == name) Engine.Schedule(this, e.delay, true, () => Engine.SendAll(gameObject, e.message));
		}
	}

	public class AudioClip : Object { }

	// Plays nothing: it keeps its settings and whether it was started.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Canvas : Behaviour { }
}
