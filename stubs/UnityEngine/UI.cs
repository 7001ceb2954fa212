// Stand-in for the Unity engine's UI (UnityEngine.UI) and its events: labels, images and buttons
// that hold their state and run their listeners when clicked. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor;
	}

	public class Button : Behaviour
	{
		public ColorBlock colors;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		internal List<Action> calls = new List<Action>();

		public void AddListener(Action call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (Action call in calls.ToArray()) Engine.Run(call);
		}
	}
}
