/*
 * Exercises the game's rules through its shared singletons (CoinsManager, AdsManager, GameManager,
 * MenuManager, TapdaqManager) and the scripted Play, Miss and CutWave helpers that GameTest
 * provides. Each test either sets UserPrefs fields or forces GameManager state changes directly,
 * then asserts on State, on-screen Text, physics velocity or objects found in the Engine. Together
 * they cover coin limits, ad and rating timing, revive offers, menu ends, throw cooldown, fruit
 * cuts, level unlocking and analytics reporting.
 */
using System.Linq;
using GameAnalyticsSDK;
using GameBase;
using KnifeHit;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void CoinsRefuseNegativeAmountsAndOverdrafts()
	{
		CoinsManager coins = CoinsManager.instance;
		Assert.False(coins.AddCoins(-5));
		Assert.True(coins.AddCoins(10));
		Assert.False(coins.DeductCoins(-1));
		// After adding 10, deducting 11 is more than the balance and is refused, while deducting
		// exactly 10 succeeds and leaves the total at 0.
		Assert.False(coins.DeductCoins(11));
		Assert.True(coins.DeductCoins(10));
		Assert.Equal(0, coins.TotalCoins);
	}

	[Fact]
	public void AdsAreOfferedOnEveryThirdLevelAndNeverWhenIgnored()
	{
		AdsManager.instance.LoadAd();
		UserPrefs.currentLevel = 3;
		Assert.True(AdsManager.instance.IsAdLoaded());
		UserPrefs.currentLevel = 6;
		Assert.False(AdsManager.instance.IsAdLoaded());
		UserPrefs.currentLevel = 4;
		Assert.False(AdsManager.instance.IsAdLoaded());

		UserPrefs.currentLevel = 3;
		// Level 3 reported an ad a moment ago, so this false result comes from isIgnoreAds alone.
		UserPrefs.isIgnoreAds = true;
		Assert.False(AdsManager.instance.IsAdLoaded());
	}

	[Fact]
	public void AReviveIsOfferedAfterTwoEndingsWithoutOneAndTimesOut()
	{
		Miss();
		Play("click Restart", "wait 0.1");
		Miss();
		// The second ending without a revive still leads to the out-of-time popup; only the third
		// ending opens the revive popup.
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
		Play("click Restart", "wait 0.1");
		Miss();
		Assert.Equal(GameState.LevelRevivePopup, State);

		PopupManager.instance.GetComponentInChildren<LevelRevivePopup>().reviveSound = null;
		// With no input for five seconds, the revive popup times out and falls through to the
		// out-of-time popup.
		Play("wait 5");
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
	}

	[Fact]
	public void WithNoRewardedVideoNoReviveIsOfferedAndOneIsAskedFor()
	{
		// Showing the rewarded video first uses it up, so no revive is offered at the miss, and
		// ending the level then requests a new one.
		TapdaqManager.Instance.ShowRewardedVideo(reward => { });
		for (int i = 0; i < 4; i++) CutWave();
		Miss();
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
		Assert.True(TapdaqManager.Instance.IsRewardedAdLoaded);
	}

	[Fact]
	public void RatingInterceptsOnlyTheLevelEndPopupsOfATenthLevelUntilRated()
	{
		GameManager game = GameManager.instance;
		UserPrefs.currentLevel = 10;
		game.ChangeGameState(GameState.GamePlay);
		// At level 10, the revive and pause popups pass through unchanged; only
		// LevelOutOfTimePopup is replaced by the rating popup.
		game.ChangeGameState(GameState.LevelRevivePopup);
		Assert.Equal(GameState.LevelRevivePopup, State);
		game.ChangeGameState(GameState.GamePlay);
		game.ChangeGameState(GameState.GamePausePopup);
		Assert.Equal(GameState.GamePausePopup, State);

		game.ChangeGameState(GameState.GamePlay);
		game.ChangeGameState(GameState.LevelOutOfTimePopup);
		Assert.Equal(GameState.GameRatingPopup, State);
		// Choosing Later returns to the popup that was intercepted and leaves hasRated false, so
		// the prompt can appear again.
		Play("click Later");
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
		Assert.False(UserPrefs.hasRated);

		// Level 11 is not a tenth level, and level 20 is skipped only because hasRated is set.
		UserPrefs.currentLevel = 11;
		game.ChangeGameState(GameState.GamePlay);
		game.ChangeGameState(GameState.LevelOutOfTimePopup);
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
		UserPrefs.currentLevel = 20;
		UserPrefs.hasRated = true;
		game.ChangeGameState(GameState.GamePlay);
		game.ChangeGameState(GameState.LevelOutOfTimePopup);
		Assert.Equal(GameState.LevelOutOfTimePopup, State);
	}

	[Fact]
	public void TheOrderedMenusStopAtBothEnds()
	{
		MenuManager menus = MenuManager.instance;
		Assert.False(menus.SwitchToOrderedMenu(GameState.GamePausePopup));
		GameManager.instance.ChangeGameState(GameState.GamePlay);
		menus.SwitchToOrderedMenu(GameState.MainMenu);
		Assert.Equal(UserPrefs.musicVolume, SoundManager.instance.GetComponent<AudioSource>().volume);
		// MainMenu is the first ordered menu, so going back from it quits the application instead
		// of changing state, and Escape does the same.
		menus.SwitchPrevMenu();
		Assert.Contains("Application.Quit", output.ToString());
		Assert.Equal(GameState.MainMenu, State);
		Play("key Escape");
		Assert.Equal(GameState.MainMenu, State);

		menus.SwitchToOrderedMenu(GameState.LoadingMenu);
		// LoadingMenu is the last ordered menu, so moving to the next one keeps the state where it
		// is.
		menus.SwitchNextMenu();
		Assert.Equal(GameState.LoadingMenu, State);
		Play("key Escape");
		Assert.Equal(GameState.LoadingMenu, State);
	}

	[Fact]
	public void TheKnifeIsThrownAtMostOnceInHalfASecond()
	{
		Rigidbody2D knife = Progression.knife.GetComponent<Rigidbody2D>();
		Play("tap", "wait 0.2");
		Assert.Equal("1", Text("Score"));
		// This tap comes 0.2 s after the first throw and is ignored, so the knife stays at rest;
		// after 0.5 s in total, a tap throws it again.
		Play("tap");
		Assert.Equal(0, knife.velocity.y);
		Play("wait 0.3", "tap");
		Assert.True(knife.velocity.y > 0);
	}

	[Fact]
	public void ACutLeftOrRightOfCentreDropsThePiecesOfThatSide()
	{
		FruitsHandler fruit = Progression.target.allTargets[0].GetComponent<FruitsHandler>();
		// A knife at x 0 drops the whole pieces prefab, a positive x drops the right pieces and a
		// negative x the left; each step must leave exactly one pieces object.
		foreach ((float knifeX, string pieces) in new[] { (0f, "lemon pieces(Clone)"), (50f, "lemon pieces right(Clone)"), (-50f, "lemon pieces left(Clone)") })
		{
			fruit.UpdateFruit(FruitType.lemon);
			fruit.DestroyAll(new Vector3(knifeX, 0, 0));
			Engine.Step();
			Assert.Single(Engine.All<Transform>(), t => t.name.StartsWith("lemon pieces"));
			Assert.Contains(Engine.All<Transform>(), t => t.name == pieces);
		}
	}

	[Fact]
	public void LevelButtonsShowTheUnlockedLevelsAndFallBackToTheFirst()
	{
		// Only three levels are unlocked while currentLevel is 7, so opening the episode sets the
		// level back to 1.
		UserPrefs.levelUnlockArray[0] = 3;
		UserPrefs.currentLevel = 7;
		ToMainMenu();
		Play("click Play", "wait 1", "click Episode1");
		Assert.Equal(1, UserPrefs.currentLevel);
		var buttons = Engine.All<LevelHandler>().ToDictionary(level => level.name, level => level.GetComponent<UnityEngine.UI.Button>().colors.normalColor);
		Assert.Equal(15, buttons.Count);
		Assert.Equal(new Color32(0, 0, 51, 255), buttons["1"]);
		Assert.Equal(new Color32(12, 170, 255, 255), buttons["3"]);
		Assert.Equal(new Color32(186, 186, 186, 255), buttons["4"]);
	}

	[Fact]
	public void TenLevelsOfAnEpisodeUnlockTheNext()
	{
		// Ten levels done in episode 1 unlock episode 2 but not episode 3.
		UserPrefs.levelUnlockArray[0] = 10;
		ToMainMenu();
		Play("click Play", "wait 1");
		Assert.Equal("open", Text("Episode2"));
		Assert.Equal("locked", Text("Episode3"));
		Play("click Episode2");
		Assert.Equal(GameState.LevelSelectMenu, State);
		Assert.Equal(2, UserPrefs.currentEpisode);
	}

	[Fact]
	public void ARunReportsItsStartAndItsEnd()
	{
		CutWave();
		Miss();
		// A start event and a complete event are each reported as a design event followed by a
		// progression event, in that order.
		Assert.Equal(new[] {
			"Design Level1Start:1", "Progression Start Level1Start 1 1 1",
			"Design Level1Complete:Level1", "Progression Complete Level1Complete Level1 1 1",
		}, GameAnalytics.events);
	}
}
