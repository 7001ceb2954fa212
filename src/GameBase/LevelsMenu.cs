/*
 * Level selection screen. It shows the panel for the current episode and handles a level tap by
 * comparing the tap's zero-based index with the episode's unlocked count. An index below the count
 * plays that level, an index equal to it opens the unlock popup, and any higher index shows the
 * locked popup. Both popups first save the current state so they can return here.
 */
using UnityEngine;

namespace GameBase
{
	public class LevelsMenu : MonoBehaviour
	{
		/// <summary>
		/// Set while this menu is enabled and cleared on disable only if it still points here.
		/// </summary>
		public static LevelsMenu instance;
		public GameObject easy;
		public GameObject medium;
		public GameObject hard;

		void Start () 
		{
			// Episodes count from 1. Any episode outside 1 to 3 leaves all three panels hidden.
			easy.SetActive(UserPrefs.currentEpisode == 1);
			medium.SetActive(UserPrefs.currentEpisode == 2);
			hard.SetActive(UserPrefs.currentEpisode == 3);
		}

		public void OnLevelClick (int index) 
		{
			// For example, with 3 levels unlocked, indexes 0 to 2 play levels 1 to 3, index 3
			// offers to unlock level 4, and index 4 or higher is locked. The array is read at
			// currentEpisode - 1, so the episode must be at least 1.
			if(index < UserPrefs.levelUnlockArray[UserPrefs.currentEpisode - 1])
			{
				UserPrefs.currentLevel = index+1;
				AnalyticsManager.instance.LogDesignEvent("LevelsMenu:Play:Level" + UserPrefs.currentLevel);
				GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
				MenuManager.instance.SwitchNextMenu();
			}else if(index == UserPrefs.levelUnlockArray[UserPrefs.currentEpisode - 1])
			{
				GameManager.instance.SaveCurrGameState();
				UserPrefs.currentLevel = index+1;
				AnalyticsManager.instance.LogDesignEvent("LevelsMenu:Unlock:Level" + UserPrefs.currentLevel);
				GameManager.instance.ChangeState(GameState.UnlockLevelPopup, SoundState.ButtonClickSound);
			}else
			{
				GameManager.instance.SaveCurrGameState();
				GameManager.instance.ChangeState(GameState.LockedLevelPopup, SoundState.ButtonClickSound);
			}
		}

		public void OnBack () 
		{
			AnalyticsManager.instance.LogDesignEvent("LevelsMenu:Back");
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			MenuManager.instance.SwitchPrevMenu();
		}

		void OnEnable () 
		{
			instance = this;
		}

		void OnDisable () 
		{
			// A menu that replaces this one enables before this one is destroyed.
			if (instance == this) instance = null;
		}
	}
}
