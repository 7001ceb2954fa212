/*
 * Asks the player to rate the game and logs an analytics event when it is shown and on each
 * choice. Both choices, including Escape, return to the game state saved before the popup opened.
 * Choosing to rate also opens the store link and sets hasRated.
 */
using UnityEngine;

namespace GameBase
{
	public class GameRatingPopup : MonoBehaviour 
	{
		void Start () 
		{
			AnalyticsManager.instance.LogDesignEvent("GameRatingPopup:Start");
		}

		public void Later () 
		{
			AnalyticsManager.instance.LogDesignEvent("GameRatingPopup:NoClicked");
			GameManager.instance.ReturnToPreviousSavedState();
		}

		public void RateGame () 
		{
			AnalyticsManager.instance.LogDesignEvent("GameRatingPopup:YesClicked");
			OpenRateGameURL();
			GameManager.instance.ReturnToPreviousSavedState();
		}

		void OpenRateGameURL () 
		{
			Application.OpenURL("market://details?id=com.ralvilia.fruit.slashfun");
			
			// This flag is set as soon as the link is opened, whether or not the player actually
			// submits a rating.
			UserPrefs.hasRated = true;
		}
		
		void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Later();
			}
		}
	}
}
