/*
 * Settings popup that toggles sound, music and vibration in UserPrefs. After each toggle it
 * redraws the three button sprites from those values and calls ResetAllVolumes. It saves the prefs
 * after a short delay. It also opens a privacy page and returns to the saved state on back or
 * Escape.
 */
using UnityEngine;

using UnityEngine.UI;

namespace GameBase
{
	public class GameSettingsPopup : MonoBehaviour 
	{
		public Button	soundButton;
		public Button	musicButton;
		public Button	vibrationButton;

		public Sprite	soundOn;
		public Sprite	soundOff;
		public Sprite	musicOn;
		public Sprite	musicOff;
		public Sprite	vibrationOn;
		public Sprite	vibrationOff;

		void Start () 
		{
			ResetButtonStates();
		}
		
		public void OnPressToggleSound () 
		{
			// Volumes above 0.5 count as on, so a toggle snaps any value in between to 0 or 1. For
			// example, 0.3 counts as off and becomes 1.
			if(UserPrefs.soundVolume > 0.5f) UserPrefs.soundVolume = 0;
			else UserPrefs.soundVolume = 1;
			ResetButtonStates();
			
			// Invoke finds the method by its name string, so renaming SavePrefs silently stops the
			// save. Rapid presses each schedule their own save.
			Invoke("SavePrefs", 0.1f);
		}
		
		public void OnPressToggleMusic () 
		{
			if(UserPrefs.musicVolume > 0.5f) UserPrefs.musicVolume = 0;
			else UserPrefs.musicVolume = 1;
			ResetButtonStates();
			
			Invoke("SavePrefs", 0.1f);
		}
		
		public void OnPressToggleVibration () 
		{
			UserPrefs.isVibration = !UserPrefs.isVibration;
			ResetButtonStates();
			
			Invoke("SavePrefs", 0.1f);
		}
		
		/// <summary>
		/// Uses the same 0.5 threshold as the toggles, so each sprite always matches the value a
		/// toggle produced. It runs from Start and after every toggle, and ends with
		/// ResetAllVolumes each time.
		/// </summary>
		void ResetButtonStates () 
		{
			if(UserPrefs.soundVolume > 0.5f) soundButton.GetComponent<Image>().sprite = soundOn;
			else soundButton.GetComponent<Image>().sprite = soundOff;
			
			if(UserPrefs.musicVolume > 0.5f) musicButton.GetComponent<Image>().sprite = musicOn;
			else musicButton.GetComponent<Image>().sprite = musicOff;
			
			vibrationButton.GetComponent<Image>().sprite = UserPrefs.isVibration ? vibrationOn : vibrationOff;

			SoundManager.instance.ResetAllVolumes();
		}

		void SavePrefs () 
		{
			UserPrefs.Save();
		}

		public void PrivacyPolicy () 
		{
			AnalyticsManager.instance.LogDesignEvent("GameSettingsPopup:PrivacyPolicy");
			Application.OpenURL("http://www.brilaro.com/privacy");
		}

		public void OnBackButtonPressed () 
		{
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			GameManager.instance.ReturnToPreviousSavedState();
		}

		void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackButtonPressed();
			}
		}
	}
}
