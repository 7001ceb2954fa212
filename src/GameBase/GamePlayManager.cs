/*
 * Runs one play session: starting, pausing, finishing, failing, running out of time, missing the
 * target and reviving. isGamePlay guards the level-ending methods so each ending is handled once.
 * Every ending logs design and progression events before asking GameManager for a popup state. A
 * miss waits half a second, then either offers a revive popup or clears the board and shows the
 * out-of-time popup. The singleton is set in OnEnable and cleared in OnDisable instead of
 * surviving scene loads.
 */
using KnifeHit;
using UnityEngine;

namespace GameBase
{
	public class GamePlayManager : MonoBehaviour {

		public static GamePlayManager instance;

		///preferences

		public Canvas hudCanvas;

		///private variables...

		[HideInInspector] public bool isGamePlay				= false;
		/// <summary>
		/// Misses left before a revive offer is forced once a rewarded ad is ready; see
		/// ShouldShowRAd.
		/// </summary>
		private int remainingCycles								= 2; 

		void Start()
		{
			DisableHUD ();	
		}

		public void StartGame()
		{
			isGamePlay											= true;

			AnalyticsManager.instance.LogDesignEvent("Level1Start:1");
			AnalyticsManager.instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Level1Start", "1", "1",  1);
			GameManager.instance.SaveCurrGameState();

			EnableHUD ();

				// Without a ProgressionManager the knife and level setup are skipped, but the HUD
				// is still enabled.
				if (ProgressionManager.instance) 
				{
					ProgressionManager.instance.knife.gameObject.SetActive(true);
					ProgressionManager.instance.UpdateKnife();
					ProgressionManager.instance.StartLevel();
				}
		}

		public void PauseGame()
		{
			isGamePlay											= false;
			GameManager.instance.ChangeGameState (GameState.GamePausePopup);
		}

		public void UnPauseGame()
		{
			GameManager.instance.ChangeGameState(GameState.GamePlay);
			isGamePlay											= true;
		}

		public void EnableHUD()
		{
			hudCanvas.enabled 					= true;
		}

		public void DisableHUD()
		{
			hudCanvas.enabled								= false;
		}



		public void StopGame()
		{			
			ProgressionManager.instance.knife.gameObject.SetActive(false);
		}
			
		public void ClearGame()
		{
			ProgressionManager.instance.target.ClearAllFruits();
		}

		public void RewardUserSkipLevel()
		{

		}

		public void PlayLevelSolution()
		{

		}

		//main function on level complete
		public void LevelComplete()
		{
			// The check-and-clear makes repeated calls in the same level do nothing after the
			// first.
			if (isGamePlay) {
				isGamePlay										= false;
			} else {
				return;
			}

			AnalyticsManager.instance.LogDesignEvent("Level1Complete:Level" + ProgressionManager.instance.currLevel);
			AnalyticsManager.instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Level1Complete", "Level" + ProgressionManager.instance.currLevel, "1",  ProgressionManager.instance.currScore);

			SoundManager.instance.UpdateMusicVolume(0f);
			GameManager.instance.ChangeSoundState(SoundState.LevelComplete);


			// Music is muted while the completion sound plays, and the popup follows two seconds
			// later. Invoke finds LevelCompleteReal by name, so the string must match the method
			// name.
			Invoke("LevelCompleteReal", 2f);
		}

		private void LevelCompleteReal()
		{
			
			GameManager.instance.ChangeGameState(GameState.LevelCompletePopup);
		}

		public void LevelFail()
		{
			if(isGamePlay)
			{
				isGamePlay										= false;
			}
			else
			{
				return;
			}

			AnalyticsManager.instance.LogDesignEvent("Level1Fail:Level" + ProgressionManager.instance.currLevel);
			AnalyticsManager.instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Level1Fail", "Level" + ProgressionManager.instance.currLevel, "1",  ProgressionManager.instance.currScore);

			GameManager.instance.ChangeState(GameState.LevelFailPopup, SoundState.LevelFail);
		}

		public void LevelOutOfTime()
		{
			ClearGame ();

			AnalyticsManager.instance.LogDesignEvent("Level1Fail:Level" + ProgressionManager.instance.currLevel);
			AnalyticsManager.instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Level1Fail", "Level" + ProgressionManager.instance.currLevel, "1",  ProgressionManager.instance.currScore);

			GameManager.instance.ChangeState(GameState.LevelOutOfTimePopup, SoundState.LevelComplete);
		}

		public void OnMissedTarget()
		{
			if(isGamePlay)
			{
				isGamePlay										= false;
			}
			else
			{
				return;
			}

			// HUD and knife go away at once, and HandleMissedTarget, also invoked by name, picks
			// the outcome 0.5 s later.
			DisableHUD ();
			StopGame ();
			Invoke ("HandleMissedTarget", 0.5f);
		}

		private void HandleMissedTarget()
		{

			AnalyticsManager.instance.LogDesignEvent("Level1Complete:Level" + ProgressionManager.instance.currLevel);
			AnalyticsManager.instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Level1Complete",  "Level" + ProgressionManager.instance.currLevel, "1",  ProgressionManager.instance.currScore);

			if (ShouldShowRAd()) 
			{
				GameManager.instance.ChangeState (GameState.LevelRevivePopup, SoundState.LevelFail);
			} else 
			{
				ClearGame ();
				GameManager.instance.ChangeState (GameState.LevelOutOfTimePopup, SoundState.LevelComplete);
			}
		}

		public void Revive()
		{
			// A revive while already playing is ignored. The state is restored before the knife
			// and HUD come back.
			if (isGamePlay)
			{				
				return;
			}
				
			GameManager.instance.ChangeGameState(GameState.GamePlay);
			ProgressionManager.instance.knife.gameObject.SetActive(true);
			EnableHUD ();
			isGamePlay = true;
		}

		public void LeaveGameToHome()
		{
			isGamePlay												= false;
			AnalyticsManager.instance.LogDesignEvent("Leave1Game:Level" + ProgressionManager.instance.currLevel);
			AnalyticsManager.instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Leave1Game", "Level" + ProgressionManager.instance.currLevel, "1",  ProgressionManager.instance.currScore);

			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			MenuManager.instance.SwitchToOrderedMenu(GameState.MainMenu);
		}

		/// <summary>
		/// Offers a revive only with a rewarded ad ready: when remainingCycles has reached 0, or
		/// the score beats half the best and exceeds 5, the counter resets to 2. Example: best 20,
		/// score 11 gives true. With score 3 and the counter at 2, misses return false, false, then
		/// true.
		/// </summary>
		private bool ShouldShowRAd()
		{
			if (AdsManager.instance.isRadAvailable) {

				if (remainingCycles <= 0) {

					remainingCycles								= 2;
					return true;

				} else {

					if (ProgressionManager.instance.currScore > (0.5f * UserPrefs.bestScore) && ProgressionManager.instance.currScore > 5)
					{
						remainingCycles							= 2;
						return true;
					}
					else
					{
						remainingCycles--;
						return false;
					}
				}

			} else {
				
				// With no ad ready, one is requested and the miss still counts down, so a revive
				// comes sooner once an ad loads.
				AdsManager.instance.LoadRewardedVideo();
				remainingCycles--;
				return false;
			}
		}

		void OnEnable()
		{
			instance											= this;
		}

		void OnDisable()
		{
			// Clears the reference only when this component holds it.
			if (instance == this) {
				instance										= null;
			} 
			else 
			{
				Debug.LogError ("GamePlayManager.OnDisable() instance is not this");
			}
		}
	}
}
