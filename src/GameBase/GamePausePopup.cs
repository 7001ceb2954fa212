/*
 * Pauses play while this popup is enabled and resumes when it is disabled. Enabling it freezes
 * time and mutes music, and disabling it restores both. Resume, or Escape, goes back to play,
 * while Home shows an ad and leaves for the home screen.
 */
using UnityEngine;

namespace GameBase
{
	public class GamePausePopup : MonoBehaviour 
	{
		public void OnPressHome () 
		{
			AdsManager.instance.ShowAd();
			GamePlayManager.instance.LeaveGameToHome();
		}
		
		public void OnPressResume () 
		{
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			GamePlayManager.instance.UnPauseGame();
		}
		
		void OnEnable () 
		{
			// A zero time scale stops time-based motion, but Update is still called, so the Escape
			// check below keeps working while paused.
			Time.timeScale = 0f;
			SoundManager.instance.UpdateMusicVolume(0);
		}
		
		void OnDisable () 
		{
			Time.timeScale = 1f;
			SoundManager.instance.ResetAllVolumes();
		}
		
		void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnPressResume();
			}
		}
	}
}
