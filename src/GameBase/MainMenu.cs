/*
 * Main menu. It shows total coins and best score when those labels are assigned, and each button
 * logs an analytics event. Play triggers the click and game-start sounds, then moves to the next
 * menu after 0.8 s. Settings and weapons save the current state before switching so those screens
 * can come back. The social and privacy buttons open external links, and the store button only
 * logs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace GameBase
{
	public class MainMenu : MonoBehaviour
	{
		public Text coinsText;
		public Text bestScoreText;

		void Start ()
		{
			// Both labels are optional, and a label left unassigned is simply skipped.
			if(coinsText) coinsText.text = CoinsManager.instance.TotalCoins.ToString();
			if(bestScoreText) bestScoreText.text = UserPrefs.bestScore.ToString();
		}
		
		public void Next () 
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:Play");
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			GameManager.instance.ChangeSoundState(SoundState.GameStart);
			StartCoroutine(Wait());
		}

		public void ShowSettings () 
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:Settings");
			GameManager.instance.SaveCurrGameState();
			GameManager.instance.ChangeState(GameState.GameSettingsPopup, SoundState.ButtonClickSound);
		}

		public void ShowWeaponsMenu () 
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:WeaponsMenu");
			GameManager.instance.SaveCurrGameState();
			GameManager.instance.ChangeState(GameState.WeaponSelectMenu, SoundState.ButtonClickSound);
		}

		public void ShowStore ()
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:Store");
		}

		public void FB () 
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:Facebook");
			Application.OpenURL("https://www.facebook.com/CalneLor-LLC-168909423624771/");
		}

		public void Twitter () 
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:Twitter");
			Application.OpenURL("https://twitter.com/CalneLor11");
		}

		public void PrivacyPolicy () 
		{
			AnalyticsManager.instance.LogDesignEvent("MainMenu:PrivacyPolicy");
			Application.OpenURL("http://www.brilaro.com/privacy");
		}

		/// <summary>
		/// If this object is deactivated within the 0.8 s, the coroutine stops and the menu never
		/// switches.
		/// </summary>
		IEnumerator Wait () 
		{
			yield return new WaitForSeconds(0.8f);
			MenuManager.instance.SwitchNextMenu();
		}
	}
}
