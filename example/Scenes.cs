// The host's scenes: "GamePlay", "GamePlay 3D" and the Resources prefabs, built in code as the
// Unity editor would hold them. Art and sound are blank placeholders.
using System;
using System.Reflection;
using GameBase;
using KnifeHit;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Weapons in tile order: index 0 has its cost left at the default, then come 50, 100 and 200
	/// coins. The same array feeds the menu tiles and every GamePlay build's WeaponsManager.
	/// </summary>
	static readonly Weapon[] allWeapons = {
		new Weapon { weaponImg = new Sprite { name = "Knife" } },
		new Weapon { weaponImg = new Sprite { name = "Dagger" }, cost = 50 },
		new Weapon { weaponImg = new Sprite { name = "Cleaver" }, cost = 100 },
		new Weapon { weaponImg = new Sprite { name = "Sword" }, cost = 200 },
	};
	/// <summary>
	/// Filled once by Register and passed to AllFruits in every GamePlay build, so all scene loads
	/// share the fruit templates. It has to be filled before either scene is first built.
	/// </summary>
	static FruitObj[] allFruits;

	public static void Register()
	{
		Engine.AddScene("GamePlay", () => GamePlay(false));
		Engine.AddScene("GamePlay 3D", () => GamePlay(true));
		allFruits = Fruits();
		Menus();
		Popups();
		Prefab<RectTranslate>("FlyingCoin");
	}

	static GameObject Obj(string name, Component parent)
	{
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform);
		return go;
	}

	static T Add<T>(string name, Component parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Label(Component parent, string name, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Every button also carries an Image. The action becomes an onClick listener, so a handler
	/// such as main.Next stays bound to that one prefab instance.
	/// </summary>
	static Button Btn(Component parent, string name, Action onClick)
	{
		var button = Add<Button>(name, parent);
		button.gameObject.AddComponent<Image>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// The object is named after the last path segment and registered under the full path.
	/// "Menus/MainMenu" gives "MainMenu"; "FlyingCoin" has no slash, so LastIndexOf gives -1 and
	/// the whole string is kept.
	/// </summary>
	static T Prefab<T>(string path) where T : Component, new()
	{
		var script = new GameObject(path.Substring(path.LastIndexOf('/') + 1)).AddComponent<T>();
		Engine.AddResource(path, script.gameObject);
		return script;
	}

	// What the inspector sets on a private [SerializeField].
	static void Set(object script, string field, object value)
	{
		// These flags find only instance fields declared on the script's own class, not private
		// ones of a base class. A wrong name gives null, and SetValue then throws.
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
	}

	static void Menus()
	{
		var main = Prefab<MainMenu>("Menus/MainMenu");
		main.coinsText = Label(main, "Coins");
		main.bestScoreText = Label(main, "Best");
		Btn(main, "Play", main.Next);
		Btn(main, "Settings", main.ShowSettings);
		Btn(main, "Weapons", main.ShowWeaponsMenu);
		Btn(main, "Store", main.ShowStore);
		Btn(main, "Facebook", main.FB);
		Btn(main, "Twitter", main.Twitter);
		Btn(main, "Privacy", main.PrivacyPolicy);

		var episodes = Prefab<EpisodesMenu>("Menus/EpisodeSelectMenu");
		// Three slots, one per episode; entry i of both arrays belongs to the button for episode
		// i+1.
		episodes.unlockedObjects = new GameObject[3];
		episodes.lockedObjects = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Each pass makes a fresh copy, so each lambda keeps its own index; capturing i
			// directly would give every button 3.
			int index = i;
			var button = Btn(episodes, "Episode" + (i + 1), () => episodes.OnEpisodeClick(index));
			episodes.unlockedObjects[i] = Label(button, "Episode" + (i + 1), "open").gameObject;
			episodes.lockedObjects[i] = Label(button, "Episode" + (i + 1), "locked").gameObject;
		}
		Btn(episodes, "Back", episodes.OnBack);

		var levels = Prefab<LevelsMenu>("Menus/LevelSelectMenu");
		var panels = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			panels[i] = Obj("Episode" + (i + 1), levels);
			// Each episode panel gets fifteen level buttons named "1" to "15", each sending its
			// click to its own LevelHandler.
			for (int n = 1; n <= 15; n++)
			{
				var level = Add<LevelHandler>(n.ToString(), panels[i].transform);
				level.gameObject.AddComponent<Image>();
				level.gameObject.AddComponent<Button>().onClick.AddListener(level.OnClick);
				level.levelNoText = Label(level, "Level");
			}
		}
		levels.easy = panels[0];
		levels.medium = panels[1];
		levels.hard = panels[2];
		Btn(levels, "Back", levels.OnBack);

		Label(Prefab<LoadingMenu>("Menus/LoadingMenu"), "Loading", "Loading...");

		var weapons = Prefab<WeaponSelectMenu>("Menus/WeaponSelectMenu");
		// One tile per weapon, named by its index, with a label showing the cost, e.g. "100 coins"
		// under Cleaver.
		weapons.weaponHandlers = new WeaponHandler[allWeapons.Length];
		for (int i = 0; i < allWeapons.Length; i++)
		{
			var tile = weapons.weaponHandlers[i] = Add<WeaponHandler>(i.ToString(), weapons);
			tile.bg = tile.gameObject.AddComponent<Image>();
			tile.img = Add<Image>("Image", tile);
			tile.bgUP = new Sprite { name = "Tile" };
			tile.bgP = new Sprite { name = "Tile selected" };
			tile.gameObject.AddComponent<Button>();
			Label(tile, allWeapons[i].weaponImg.name, allWeapons[i].cost + " coins");
		}
		Btn(weapons, "Back", weapons.OnBack);
	}

	static void Popups()
	{
		var pause = Prefab<GamePausePopup>("Popup/GamePausePopup");
		Btn(pause, "Home", pause.OnPressHome);
		Btn(pause, "Resume", pause.OnPressResume);

		var outOfTime = Prefab<LevelOutOfTimePopup>("Popup/LevelOutOfTimePopup");
		outOfTime.currLevel = Label(outOfTime, "Level");
		outOfTime.currScore = Label(outOfTime, "Score");
		outOfTime.bestScoreText = Label(outOfTime, "BestTitle", "BEST");
		outOfTime.bestScoreText.gameObject.AddComponent<TweenScale>().enabled = false;
		outOfTime.bestScore = Label(outOfTime, "Best");
		outOfTime.totalCoinsText = Label(outOfTime, "Coins");
		outOfTime.coinsAudio = outOfTime.gameObject.AddComponent<AudioSource>();
		outOfTime.doubleCoins = Btn(outOfTime, "DoubleCoins", outOfTime.ShowRAdToDoubleCoins).gameObject;
		Btn(outOfTime, "Home", outOfTime.OnPressHome);
		Btn(outOfTime, "Restart", outOfTime.OnPressRestart);

		var revive = Prefab<LevelRevivePopup>("Popup/LevelRevivePopup");
		revive.reviveFillImage = Add<Image>("Countdown", revive);
		revive.reviveSound = revive.gameObject.AddComponent<AudioSource>();
		Btn(revive, "Revive", revive.OnPressRevive);
		// Starts inactive; the revive test waits 2 seconds before clicking it.
		revive.NoButton = Btn(revive, "NoThanks", revive.OnPressNoThanks).gameObject;
		revive.NoButton.SetActive(false);

		var rating = Prefab<GameRatingPopup>("Popup/GameRatingPopup");
		Btn(rating, "Rate", rating.RateGame);
		Btn(rating, "Later", rating.Later);

		var settings = Prefab<GameSettingsPopup>("Popup/GameSettingsPopup");
		// The toggle buttons are kept so their Image can switch between the on and off sprites.
		// The settings test expects soundOff after one click.
		settings.soundButton = Btn(settings, "Sound", settings.OnPressToggleSound);
		settings.musicButton = Btn(settings, "Music", settings.OnPressToggleMusic);
		settings.vibrationButton = Btn(settings, "Vibration", settings.OnPressToggleVibration);
		settings.soundOn = new Sprite { name = "Sound on" };
		settings.soundOff = new Sprite { name = "Sound off" };
		settings.musicOn = new Sprite { name = "Music on" };
		settings.musicOff = new Sprite { name = "Music off" };
		settings.vibrationOn = new Sprite { name = "Vibration on" };
		settings.vibrationOff = new Sprite { name = "Vibration off" };
		Btn(settings, "Privacy", settings.PrivacyPolicy);
		Btn(settings, "Back", settings.OnBackButtonPressed);

		var unlockEpisode = Prefab<UnlockEpisodePopup>("Popup/UnlockEpisodePopup");
		Btn(unlockEpisode, "Cancel", unlockEpisode.OnPressCancel);

		var unlockLevel = Prefab<UnlockLevelPopup>("Popup/UnlockLevelPopup");
		Btn(unlockLevel, "Unlock", unlockLevel.OnPressUnlock);
		Btn(unlockLevel, "Cancel", unlockLevel.OnPressCancel);

		var lockedLevel = Prefab<LockedLevelPopup>("Popup/LockedLevelPopup");
		Btn(lockedLevel, "Cancel", lockedLevel.OnPressCancel);
	}

	// Each fruit is a template kept out of the scene: a trigger box that TriggerHit watches.
	static FruitObj[] Fruits()
	{
		// Enum.GetNames returns names in value order, so fruits[i] follows the enum's order.
		string[] names = Enum.GetNames(typeof(FruitType));
		var fruits = new FruitObj[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject fruit = Engine.Prefab(new GameObject(names[i]));
			var box = fruit.AddComponent<BoxCollider2D>();
			box.size = new Vector2(100, 100);
			box.isTrigger = true;
			fruit.AddComponent<Rigidbody2D>();
			fruit.AddComponent<TriggerHit>();
			fruit.AddComponent<SpriteRenderer>();
			// Only the first of the three piece sets falls freely.
			fruits[i] = new FruitObj
			{
				fruitObj = fruit,
				fallingObjs3D = Pieces(names[i] + " pieces", true),
				fallingObjs3D_Left = Pieces(names[i] + " pieces left", false),
				fallingObjs3D_Right = Pieces(names[i] + " pieces right", false),
				cutAudio = new AudioClip { name = names[i] },
				splashColor = new Color(1, 0.5f, 0, 1),
			};
		}
		return fruits;
	}

	static GameObject Pieces(string name, bool freefall)
	{
		GameObject pieces = Engine.Prefab(new GameObject(name));
		var left = Add<Rigidbody>("Left", pieces.transform);
		var right = Add<Rigidbody>("Right", pieces.transform);
		if (freefall)
		{
			var fall = pieces.AddComponent<FreefallPieces>();
			fall.leftPiece = left;
			fall.rightPiece = right;
		}
		return pieces;
	}

	static AnimationCurve Curve(params float[] values)
	{
		// Spaces the values evenly over times 0 to 1, so it needs at least two of them: (0, 1, 0,
		// -1, 0) gives keys at 0, 0.25, 0.5, 0.75 and 1. With Loop, Evaluate(1.375) wraps to 0.375
		// and reads 0.5, halfway from 1 to 0.
		var keys = new Keyframe[values.Length];
		for (int i = 0; i < values.Length; i++) keys[i] = new Keyframe((float)i / (values.Length - 1), values[i]);
		return new AnimationCurve(keys) { preWrapMode = WrapMode.Loop, postWrapMode = WrapMode.Loop };
	}

	static Level Wave(params LevelFruit[] fruits)
	{
		return new Level { allFruits = fruits };
	}

	// The managers come along from the scene before (DontDestroyOnLoad), so they are built once.
	static void Managers()
	{
		Add<GameManager>("GameManager");
		// allOrderedMenus is private, so Set fills it with these four states in this order.
		Set(Add<MenuManager>("MenuManager"), "allOrderedMenus", new[] { GameState.MainMenu, GameState.EpisodeSelectMenu, GameState.LevelSelectMenu, GameState.LoadingMenu });
		Add<PopupManager>("PopupManager");
		var sound = Add<SoundManager>("SoundManager");
		Set(sound, "musicSource", sound.gameObject.AddComponent<AudioSource>());
		// Set looks each of the nine clip names up as a private SoundManager field, so every name
		// must match one.
		Set(sound, "soundSources", new[] { Add<AudioSource>("Sound", sound), Add<AudioSource>("Sound", sound), Add<AudioSource>("Sound", sound) });
		foreach (string clip in new[] { "mainMenuBgMusic", "gameplayBgMusic", "buttonClickSound", "popupSound", "levelCompleteSound", "levelFailSound", "gameStartSound", "playerMoveSound", "targetHitSound" })
			Set(sound, clip, new AudioClip { name = clip });
		Add<AdsManager>("AdsManager");
		Add<AnalyticsManager>("AnalyticsManager");
		Add<CoinsManager>("CoinsManager");
	}

	// Fruit moves within 200 of (0, 200); the knife rests below it and TriggerFail lies above.
	static void GamePlay(bool is3D)
	{
		// Only the first build, which finds no GameManager, creates the persistent managers; later
		// builds such as the 3D switch reuse them.
		if (!GameManager.instance)
			Managers();
		// Built again on every scene load, unlike the persistent managers, and always given the
		// shared weapon array.
		Add<WeaponsManager>("WeaponsManager").allWeapons = allWeapons;

		var canvas = Add<Canvas>("HUD");
		var hud = canvas.gameObject.AddComponent<HUD>();
		hud.levelFillImage = Add<Image>("LevelFill", canvas);
		hud.levelText = Label(canvas, "Level");
		hud.scoreText = Label(canvas, "Score");
		hud.coinsText = Label(canvas, "Coins");
		// Declared first so the 2D and 3D lambdas can capture it. They read it only on click,
		// after the last line has assigned it.
		SceneSwitcher switcher = null;
		Btn(canvas, "Pause", hud.OnClickPause);
		Btn(canvas, "2D", () => switcher.DoSwitch(false));
		Btn(canvas, "3D", () => switcher.DoSwitch(true));
		Add<GamePlayManager>("GamePlayManager").hudCanvas = canvas;

		var knife = Add<Knife>("Knife");
		knife.gameObject.tag = "Player";
		knife.transform.localPosition = new Vector3(0, -300, 0);
		knife.gameObject.AddComponent<Rigidbody2D>();
		knife.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 100);
		knife.gameObject.AddComponent<SpriteRenderer>();

		var fruits = Add<AllFruits>("AllFruits");
		fruits.allFruits = allFruits;
		var spawner = Add<TargetSpawner>("TargetSpawner");
		// A pool of 15 targets, all sharing one knife and one AllFruits. Each Animator calls
		// OnFinishedVerticalMovement 0.3 seconds into "appear".
		spawner.allTargets = new Target[15];
		for (int i = 0; i < spawner.allTargets.Length; i++)
		{
			var target = spawner.allTargets[i] = Add<Target>("Target", spawner);
			target.knife = knife;
			target.gameObject.AddComponent<Animator>().AddEvent("appear", 0.3f, "OnFinishedVerticalMovement");
			target.gameObject.AddComponent<FruitsHandler>().allFruits = fruits;
		}
		// The second path runs the first path's horizontal swing reversed and adds a vertical
		// curve of the first path's shape.
		spawner.allanimCurves = new[] {
			new AnimCurvePair { horizontal = Curve(0, 1, 0, -1, 0) },
			new AnimCurvePair { horizontal = Curve(0, -1, 0, 1, 0), vertical = Curve(0, 1, 0, -1, 0) },
		};
		AnimCurvePair[] paths = spawner.allanimCurves;
		// The fourth wave sends two fruits 0.25 apart and, starting at 0.5, another on floor 1
		// with horizonScale -1.
		spawner.allLevels = new[] {
			Wave(new LevelFruit { animCurvePair = paths[0], floor = -1 }),
			Wave(new LevelFruit { targetType = TargetType.boss, animCurvePair = paths[0] }),
			Wave(new LevelFruit { targetType = TargetType.monster, animCurvePair = paths[1], floor = 1 }),
			Wave(new LevelFruit { noOfFruits = 2, animCurvePair = paths[1], timeDiff = 0.25f, floor = -1, doMove = true },
				new LevelFruit { animCurvePair = paths[0], startTime = 0.5f, floor = 1, doMove = true, horizonScale = -1 }),
		};

		var progression = Add<ProgressionManager>("ProgressionManager");
		progression.knife = knife;
		progression.target = spawner;
		progression.hud = hud;
		// These are the same curve objects as the paths' horizontal curves, not copies.
		progression.animCurves = new[] { new DifficultyCurve { animCurve = paths[0].horizontal }, new DifficultyCurve { animCurve = paths[1].horizontal } };
		Add<InputHandler>("InputHandler").knife = knife;

		var fail = Add<TriggerFail>("TriggerFail");
		fail.transform.localPosition = new Vector3(0, 700, 0);
		fail.knife = knife;
		// Knife3D follows the 2D knife's transform, so both knives exist in 3D, and its
		// BoxCollider meets the 3D fail box.
		if (is3D)
		{
			var knife3D = fail.knife3D = Add<Knife3D>("Knife3D");
			knife3D.knife = knife;
			knife3D.gameObject.tag = "Player";
			knife3D.gameObject.AddComponent<Follow2DPoint>().targetTransform = knife.transform;
			knife3D.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 100, 20);
			var box = fail.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(2000, 100, 100);
			box.isTrigger = true;
		}
		else
		{
			var box = fail.gameObject.AddComponent<BoxCollider2D>();
			box.size = new Vector2(2000, 100);
			box.isTrigger = true;
		}

		var splashes = Add<SplashManager>("SplashManager");
		splashes.allSplashes = new SplashHandler[3];
		var splashAnims = Add<SplashAnimManager>("SplashAnimManager");
		splashAnims.allSplashes = new Animator[3];
		for (int i = 0; i < 3; i++)
		{
			var splash = splashes.allSplashes[i] = Add<SplashHandler>("Splash", splashes);
			splash.spriteRenderer = splash.gameObject.AddComponent<SpriteRenderer>();
			splashAnims.allSplashes[i] = Add<Animator>("Splash", splashAnims);
			splashAnims.allSplashes[i].gameObject.AddComponent<Image>();
		}

		switcher = Add<SceneSwitcher>("SceneSwitcher");
	}
}
