using System.IO;
using System.Linq;
using GameAnalyticsSDK;
using GameBase;
using KnifeHit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, from clean PlayerPrefs and fixed seeds, and
/// plays it with the example's commands.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	static GameTest()
	{
		Scenes.Register();
	}

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UserPrefs.Load();
		UnityEngine.Random.InitState(7);
		TapdaqManager.Instance = new TapdaqManager();
		GameAnalytics.events.Clear();
		System.Console.SetOut(output);
		SceneManager.LoadScene("GamePlay");
		Engine.Step();
	}

	protected static GameState State { get { return GameManager.instance.CurrGameState; } }

	protected static ProgressionManager Progression { get { return ProgressionManager.instance; } }

	protected static int Busy { get { return Progression.target.TotalBusyTargets(); } }

	protected static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Assert.True(Program.Run(command), command);
	}

	protected static string Text(string name)
	{
		return Engine.All<Text>().Last(text => text.name == name && Program.Visible(text)).text;
	}

	// Cuts every fruit of the wave as TriggerHit does.
	protected static void CutWave()
	{
		foreach (Target target in Progression.target.allTargets.Where(t => !t.isCut).ToList())
			target.KnifeHit(Progression.knife.transform);
		Engine.Step();
	}

	// Reports a miss as TriggerFail does, and waits for its popup.
	protected static void Miss()
	{
		Progression.knife.OnHitTarget(false, null);
		Play("wait 1");
	}

	protected static void ThrowPastEveryFruit()
	{
		Progression.target.ClearAllFruits();
		Play("tap", "wait 1");
	}

	protected static void ToMainMenu()
	{
		Play("click Pause", "click Home");
	}
}
