// Stand-in for the Unity engine's static services: time, input, screen, application, log,
// Resources, scenes and PlayerPrefs (kept in a file beside the program, so it lasts between runs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		// Scaled time; Engine.Step advances it by timeScale / 60 each frame.
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// What Engine was given for this frame.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
		/// <summary>
		/// Only button 0 can ever read as pressed here; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouse; }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch[] touches { get { return Engine.touches; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1920 here, unlike Unity, which reports the real screen or window height in
		/// pixels.
		/// </summary>
		public static int height { get { return 1920; } }
	}

	public static class Application
	{
		public static event Action quitting;

		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

		/// <summary>
		/// Prints and raises quitting but keeps the program running, unlike a built Unity player,
		/// which shuts down.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			if (quitting != null) quitting();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			return Engine.resources.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save() { File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is built at the start of the next frame.
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}
