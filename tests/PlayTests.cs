/*
 * Runs whole games on the built scenes and checks their state. The first test makes no moves, so
 * each test starts with a GamePlay run already live. Play takes steps such as "tap", "touch 1600",
 * "wait 0.3", "click Restart" and "key Escape". The tests then read HUD labels, managers,
 * UserPrefs, GameAnalytics.events and the console output.
 */
using System.Linq;
using GameAnalyticsSDK;
using GameBase;
using KnifeHit;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void LoadingGamePlayBeginsARun()
	{
		Assert.True(GamePlayManager.instance.isGamePlay);
		Assert.True(GamePlayManager.instance.hudCanvas.enabled);
		Assert.True(Progression.knife.gameObject.activeSelf);
		Assert.Equal(1, Busy);
		Assert.Equal("Level 1", Text("Level"));
		Assert.Equal("0", Text("Score"));
	}

	[Fact]
	public void ATapCutsTheFruitOverTheKnifeButATouchAtTheTopThrowsNothing()
	{
		// A touch at y 1600, out of the stub's screen height of 1920, leaves the score at 0. A tap
		// followed by 0.3 seconds cuts one fruit.
		Play("touch 1600", "wait 1");
		Assert.Equal("0", Text("Score"));

		Play("tap", "wait 0.3");
		Assert.Equal("1", Text("Score"));
		Assert.Single(Engine.All<FreefallPieces>());
		// The green value of 0.5 comes from the splashColor that Scenes gives every fruit.
		Assert.Equal(0.5f, SplashManager.instance.allSplashes[0].spriteRenderer.color.g);
	}

	[Fact]
	public void CuttingTheLastFruitOfAWaveLaunchesTheNext()
	{
		CutWave();
		CutWave();
		CutWave();
		Assert.Equal(3, Busy);

		// Hits one uncut target directly instead of tapping, so only one fruit of the fourth wave
		// is cut.
		Progression.target.allTargets.First(t => !t.isCut).KnifeHit(Progression.knife.transform);
		Assert.Equal(2, Busy);
		Assert.Equal(1 / 3f, Progression.hud.levelFillImage.fillAmount, 3);

		CutWave();
		// The three earlier waves and the full fourth wave add up to a score of 6.
		Assert.Equal("6", Text("Score"));
		Assert.Equal(6, Busy);
	}

	[Fact]
	public void AMissEndsTheRunWithItsScorePaidAsCoins()
	{
		// With a best of 5 already saved, a score of 1 leaves Best at 5 and pays 1 coin.
		UserPrefs.bestScore = 5;
		Play("tap", "wait 0.6");
		ThrowPastEveryFruit();
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
		Play("wait 2");
		Assert.Equal("level 1", Text("Level"));
		Assert.Equal("1", Text("Score"));
		Assert.Equal("5", Text("Best"));
		Assert.Equal("1", Text("Coins"));
		Assert.Equal(1, CoinsManager.instance.TotalCoins);

		// Restart passes through LoadingMenu for 0.1 seconds before GamePlay returns.
		Play("click Restart");
		Assert.Equal(GameState.LoadingMenu, State);
		Play("wait 0.1");
		Assert.Equal(GameState.GamePlay, State);
		Assert.Equal("Level 2", Text("Level"));

		Miss();
		Play("click Home");
		Assert.Equal(GameState.MainMenu, State);
	}

	[Fact]
	public void AReviveDueIsOfferedAndPlaysOnUnlessDeclined()
	{
		// The revive is offered only after four waves are cleared. After it, play goes on with the
		// same Busy count of 6 as a fresh fourth-wave cut.
		for (int i = 0; i < 4; i++) CutWave();
		Miss();
		Assert.Equal(GameState.LevelRevivePopup, State);

		Play("click Revive");
		Assert.Equal(GameState.GamePlay, State);
		Assert.True(GamePlayManager.instance.isGamePlay);
		Assert.True(Progression.knife.gameObject.activeSelf);
		Assert.Equal(6, Busy);

		Miss();
		Assert.Equal(GameState.LevelRevivePopup, State);
		Play("wait 2", "click NoThanks");
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
	}

	[Fact]
	public void DoubleCoinsPaysTheScoreAgainOnce()
	{
		CutWave();
		Miss();
		// One cut pays 1 coin and the rewarded ad pays it again, giving 2. The later direct
		// DoubleCoins call shows the payment happens only once.
		Play("wait 2", "click DoubleCoins", "wait 3");
		Assert.Contains("Ad shown: Rewarded", output.ToString());
		Assert.Equal(2, CoinsManager.instance.TotalCoins);
		Assert.Equal("2", Text("Coins"));

		PopupManager.instance.GetComponentInChildren<LevelOutOfTimePopup>().DoubleCoins();
		Assert.Equal(2, CoinsManager.instance.TotalCoins);
	}

	[Fact]
	public void PauseFreezesTheRunUntilResumed()
	{
		// With timeScale at 0, the tap and the second of waiting change nothing. At 842, Escape
		// closes the pause just as Resume does.
		Play("click Pause", "tap", "wait 1");
		Assert.Equal(GameState.GamePausePopup, State);
		Assert.Equal(0, Time.timeScale);

		Play("click Resume", "wait 1");
		Assert.Equal(GameState.GamePlay, State);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("0", Text("Score"));

		Play("click Pause", "key Escape", "tap", "wait 0.3");
		Assert.Equal("1", Text("Score"));

		ToMainMenu();
		Assert.Equal(GameState.MainMenu, State);
		Assert.Contains("Design Leave1Game:Level1", GameAnalytics.events);
	}

	[Fact]
	public void TheMenusLeadToARunAndBack()
	{
		ToMainMenu();
		Play("click Play", "wait 1");
		Assert.Equal(GameState.EpisodeSelectMenu, State);
		Play("key Escape");
		Assert.Equal(GameState.MainMenu, State);

		Play("click Play", "wait 1", "click Episode1");
		Assert.Equal(GameState.LevelSelectMenu, State);
		Play("key Escape");
		Assert.Equal(GameState.EpisodeSelectMenu, State);
		Play("click Episode1", "click Back", "click Episode1", "click 1");
		Assert.Equal(GameState.LoadingMenu, State);
		Play("wait 0.1");
		Assert.Equal(GameState.GamePlay, State);
		Assert.True(GamePlayManager.instance.isGamePlay);

		ToMainMenu();
		Play("click Facebook", "click Twitter", "click Privacy", "click Store");
		Assert.Contains("Open URL: https://www.facebook.com/", output.ToString());
		Assert.Contains("Open URL: https://twitter.com/", output.ToString());
		Assert.Contains("Open URL: http://www.brilaro.com/privacy", output.ToString());
		Assert.Contains("Design MainMenu:Store", GameAnalytics.events);
	}

	[Fact]
	public void LockedEpisodesAndLevelsOpenTheirPopups()
	{
		ToMainMenu();
		Play("click Play", "wait 1", "click Episode2");
		Assert.Equal(GameState.UnlockEpisodePopup, State);
		// Episode 1 starts with levelUnlockArray[0] at 1, so levels 3 and 4 open LockedLevelPopup
		// and level 2 opens UnlockLevelPopup.
		Play("click Cancel", "click Episode1", "click 3");
		Assert.Equal(GameState.LockedLevelPopup, State);
		Play("key Escape", "click 4");
		Assert.Equal(GameState.LockedLevelPopup, State);
		Play("click Cancel", "click 2");
		Assert.Equal(GameState.UnlockLevelPopup, State);

		Play("click Unlock");
		Assert.Equal(GameState.LevelSelectMenu, State);
		Assert.Equal(2, UserPrefs.levelUnlockArray[0]);
		Play("click 2");
		Assert.Equal(GameState.LoadingMenu, State);
	}

	[Fact]
	public void SettingsToggleAndLast()
	{
		ToMainMenu();
		Play("click Settings", "click Sound", "click Music", "click Vibration", "wait 0.2");
		var settings = PopupManager.instance.GetComponentInChildren<GameSettingsPopup>();
		Assert.Equal(settings.soundOff, settings.soundButton.GetComponent<UnityEngine.UI.Image>().sprite);

		// Load rereads PlayerPrefs, so the zero volumes and the vibration flag prove the toggles
		// were saved.
		UserPrefs.Load();
		Assert.Equal(0, UserPrefs.soundVolume);
		Assert.Equal(0, UserPrefs.musicVolume);
		Assert.False(UserPrefs.isVibration);
		Play("click Back");
		Assert.Equal(GameState.MainMenu, State);
	}

	[Fact]
	public void WeaponsAreSelectedOrBoughtWithEnoughCoins()
	{
		// With 60 coins, Cleaver (index 2, cost 100) cannot be bought, while Dagger (index 1, cost
		// 50) can and leaves 10. Choosing an owned weapon again costs nothing.
		CoinsManager.instance.AddCoins(60);
		ToMainMenu();
		Play("click Weapons", "click 2");
		Assert.False(WeaponsManager.instance.IsWeaponUnlocked(2));
		Assert.Equal(60, CoinsManager.instance.TotalCoins);

		Play("click 1");
		Assert.True(WeaponsManager.instance.IsWeaponUnlocked(1));
		Assert.Equal(10, CoinsManager.instance.TotalCoins);
		Play("click 0", "click 1");
		Assert.Equal(1, UserPrefs.currentWeapon);
		Assert.Equal(10, CoinsManager.instance.TotalCoins);

		Play("key Escape", "click Play", "wait 1", "click Episode1", "click 1", "wait 0.1");
		Assert.Equal("Dagger", Progression.knife.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void OnATenthLevelRatingComesBeforeTheGameOverPopup()
	{
		// Starting at level 9, a miss and a restart reach level 10, where the rating popup appears
		// ahead of the game-over popup.
		UserPrefs.currentLevel = 9;
		Miss();
		Play("click Restart", "wait 0.1");
		Miss();
		Assert.Equal(GameState.GameRatingPopup, State);

		Play("click Rate");
		Assert.Contains("Open URL: market://details", output.ToString());
		Assert.True(UserPrefs.hasRated);
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
	}

	[Fact]
	public void The3DSceneRunsAndItsKnifeReportsTheMiss()
	{
		Play("click 3D");
		Assert.Single(Engine.All<Knife3D>());
		// A single GameManager after the switch shows the persistent managers were not built
		// again.
		Assert.Single(Engine.All<GameManager>());
		Assert.True(GamePlayManager.instance.isGamePlay);
		Assert.Equal(1, Busy);

		ThrowPastEveryFruit();
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
	}

	[Fact]
	public void AdsAlternateAndShowAtMostOneIn30Seconds()
	{
		AdsManager ads = AdsManager.instance;
		ads.LoadAd();
		Assert.True(TapdaqManager.Instance.IsInterstitialAdLoaded);
		// Each 31-second wait passes the 30-second limit. The video shown right after the first ad
		// is refused and stays loaded.
		Play("wait 31");
		ads.ShowAd();
		Assert.False(TapdaqManager.Instance.IsInterstitialAdLoaded);

		ads.LoadAd();
		Assert.True(TapdaqManager.Instance.IsVideoAdLoaded);
		ads.ShowAd();
		Assert.True(TapdaqManager.Instance.IsVideoAdLoaded);
		Play("wait 31");
		ads.ShowAd();
		Assert.False(TapdaqManager.Instance.IsVideoAdLoaded);
	}
}
