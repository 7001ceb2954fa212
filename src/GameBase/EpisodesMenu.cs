/*
 * Drives the episode selection screen from UserPrefs.episodeUnlockArray. On Start it unlocks
 * episodes 2 and 3 once ten levels of the preceding episode are unlocked, shows the matching
 * locked or unlocked object for each episode, and saves. Clicking an unlocked episode stores it as
 * the 1-based currentEpisode and moves to the next ordered menu, while a locked one opens the
 * unlock popup.
 */
using UnityEngine;
using GameBase;

namespace GameBase
{
	public class EpisodesMenu : MonoBehaviour {

		public GameObject[] unlockedObjects;
		public GameObject[] lockedObjects;


		private int countUnlocked;
		private int countLocked;

		// Use this for initialization
		void Start () {
			//make episode unlocked check
			UserPrefs.episodeUnlockArray[1]								= (UserPrefs.levelUnlockArray[0] >= 10);
			UserPrefs.episodeUnlockArray[2]								= (UserPrefs.levelUnlockArray[1] >= 10);

			UpdateEpisodesStatus ();

			UserPrefs.Save ();
		}

		public void UpdateEpisodesStatus()
		{
			countLocked										= lockedObjects.Length;
			countUnlocked									= unlockedObjects.Length;

			for (int i = 0; i < UserPrefs.episodeUnlockArray.Length; i++) 
			{
				// Either object array may be shorter than the unlock array or hold empty slots;
				// those entries are skipped.
				if (i < countUnlocked && unlockedObjects[i]) {
					unlockedObjects [i].SetActive (UserPrefs.episodeUnlockArray [i]);
				}

				if (i < countLocked && lockedObjects[i]) {
					lockedObjects [i].SetActive (!UserPrefs.episodeUnlockArray [i]);
				}
			}
		}

		public void OnEpisodeClick(int index)
		{
			if (UserPrefs.episodeUnlockArray [index]) {
				
				UserPrefs.currentEpisode							= (index + 1);
				AnalyticsManager.instance.LogDesignEvent("EpisodesMenu:Play:Episode" + UserPrefs.currentEpisode.ToString());
				GameManager.instance.ChangeSoundState (SoundState.ButtonClickSound);
				MenuManager.instance.SwitchNextMenu ();

			} else {
				
				// Saves this menu as the previous state before the popup replaces it.
				GameManager.instance.SaveCurrGameState ();
				GameManager.instance.ChangeState (GameState.UnlockEpisodePopup, SoundState.ButtonClickSound);
			}
		}

		/*-----------------BUTTON-FUNCTIONS---------------*/

		public void OnBack()
		{
			AnalyticsManager.instance.LogDesignEvent("EpisodesMenu:Back");
			GameManager.instance.ChangeSoundState (SoundState.ButtonClickSound);
			MenuManager.instance.SwitchPrevMenu();
		}
	}
}
