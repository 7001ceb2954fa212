/*
 * Holds the current and saved game state as a persistent singleton and passes each state change to
 * MenuManager, PopupManager and SoundManager, which each read CurrGameState. SaveCurrGameState and
 * ReturnToPreviousSavedState let a popup remember and restore the state it interrupted.
 */
using KnifeHit;

namespace GameBase
{
	using UnityEngine;

	public class GameManager : MonoBehaviour {

		public static GameManager instance;

		[Header("Current Game State")]
		[SerializeField] private GameState currGameState;

		[Header("Previous Saved Game State")]
		[SerializeField] private GameState prevGameState;

		private SoundState currSoundState;

		public GameState PrevGameState {
			get {
				return prevGameState;
			}
		}

		public GameState CurrGameState {
			get {
				return currGameState;
			}
		}

		public SoundState CurrSoundState {
			get {
				return currSoundState;
			}
		}

		void Awake()
		{
			instance								= this;
			DontDestroyOnLoad (this.gameObject);
		}

		public void ChangeState(GameState newGameState, SoundState newSoundState)
		{
			ChangeGameState (newGameState);
			ChangeSoundState (newSoundState);
		}

		public void ChangeGameState(GameState newGameState)
		{
			//whenever a level is complete check rating popup must come first
			//so we change it's state without changing the game state
			if(	currGameState == GameState.GamePlay 
				&& newGameState.ToString().StartsWith("Level") 
				&& newGameState.ToString().EndsWith("Popup")
				&& newGameState != GameState.LevelRevivePopup
				&& (UserPrefs.currentLevel % 10) == 0
				&& !UserPrefs.hasRated
				)
			{
				// Example: finishing level 20 unrated with LevelCompletePopup saves that popup as
				// the previous state and shows GameRatingPopup instead. LevelRevivePopup and
				// levels not divisible by 10 pass straight through.
				SetGameState (newGameState);
				SaveCurrGameState ();
				newGameState						= GameState.GameRatingPopup;
			}

			// The state is set before the three refreshes because each of them reads
			// CurrGameState.
			SetGameState (newGameState);

			MenuManager.instance.UpdateDisplayMenu ();

			PopupManager.instance.UpdatePopup ();

			SoundManager.instance.PlayMusic ();
		}

		public void ChangeSoundState(SoundState newSoundState)
		{
			currSoundState							= newSoundState;
			SoundManager.instance.PlaySound (newSoundState);
		}

		public void SaveCurrGameState()
		{
			prevGameState							= currGameState;
		}

		public void ReturnToPreviousSavedState()
		{
			ChangeGameState (prevGameState);
		}

		private void SetGameState(GameState newGameState)
		{
			currGameState							= newGameState;
		}
	}
}
