// Starts the game: loads "GamePlay", then plays the commands read from standard input, one a
// line, printing the game state and every visible Text after each.
using System;
using System.Globalization;
using System.Linq;
using GameBase;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static bool quit;

	public static void Main()
	{
		Application.quitting += () => quit = true;
		Scenes.Register();
		SceneManager.LoadScene("GamePlay");
		Engine.Step();
		Print();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			if (Run(line)) Print();
		}
	}

	// tap, touch Y, key Escape, click NAME, wait SECONDS, quit; false when nothing was played.
	public static bool Run(string command)
	{
		string[] words = command.Trim().Split(' ', 2);
		try
		{
			switch (words[0])
			{
				case "tap":
					Engine.Click();
					break;
				case "touch":
					Engine.Touch(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "key":
					Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "click":
					Button button = Engine.All<Button>().LastOrDefault(b => b.name == words[1] && Visible(b));
					if (!button) throw new ArgumentException("no active button " + words[1]);
					button.onClick.Invoke();
					break;
				case "wait":
					for (int frames = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frames > 1 && !quit; frames--) Engine.Step();
					break;
				case "quit":
					quit = true;
					return false;
				default:
					throw new ArgumentException("commands: tap, touch Y, key Escape, click NAME, wait SECONDS, quit");
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
			return false;
		}
		Engine.Step();
		return true;
	}

	static void Print()
	{
		Console.WriteLine("State: " + GameManager.instance.CurrGameState);
		foreach (Text text in Engine.All<Text>())
			if (Visible(text)) Console.WriteLine("  " + text.name + ": " + text.text);
	}

	// Nothing under a disabled Canvas is shown or clicked.
	public static bool Visible(Behaviour ui)
	{
		for (Transform t = ui.transform; t; t = t.parent)
		{
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas && !canvas.enabled) return false;
		}
		return ui.enabled;
	}
}
