/*
 * Brief loading step. It raises currentLevel by one, loads an ad, saves the prefs and mutes all
 * volumes. It then restores volumes, starts the game if a GamePlayManager exists and switches to
 * the gameplay state.
 */
using UnityEngine;

namespace GameBase
{
	public class LoadingMenu : MonoBehaviour
	{
		// Use this for initialization
		void Start () 
		{
			UserPrefs.currentLevel ++;

			AdsManager.instance.LoadAd ();

			UserPrefs.Save();

            SoundManager.instance.UpdateAllVolumes(0);

			// A zero-delay Invoke runs after Start has returned, not inside it.
			Invoke("StartLevel", 0);
		}

		void StartLevel () 
        {
            SoundManager.instance.ResetAllVolumes();
            if(GamePlayManager.instance) GamePlayManager.instance.StartGame();
			GameManager.instance.ChangeGameState(GameState.GamePlay);
		}
	}
}
