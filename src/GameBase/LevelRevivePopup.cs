/*
 * Revive offer with a countdown. A fill image drains over five seconds and the No button appears
 * after about two. When time runs out, or on Escape, the level ends as out of time. Pressing
 * revive freezes the countdown, logs the level and score, mutes music and shows a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameBase
{
	public class LevelRevivePopup : MonoBehaviour 
	{
		public GameObject NoButton;
		public Image reviveFillImage;
		public AudioSource reviveSound;
		/// <summary>
		/// Seconds left. The fill is 0.2 times this value, so 5 gives a full bar and 2.5 gives
		/// half.
		/// </summary>
		private float filledAmount = 5f;
		/// <summary>
		/// Amount drained per second. OnPressRevive sets it to 0, which stops the countdown where
		/// it is.
		/// </summary>
		private float reductionRate = 1;
		private bool shouldActivateNoThanks = true;

		void Start () 
		{
			filledAmount = 5f;
			reviveFillImage.fillAmount = Mathf.Clamp01(0.2f * filledAmount);
			
			if(reviveSound)
			{
				reviveSound.volume = UserPrefs.soundVolume;
				reviveSound.Play();
			}

			AnalyticsManager.instance.LogDesignEvent("RevivePopup:Start");
		}

		public void OnPressRevive () 
		{
			reductionRate = 0;
			NoButton.SetActive(true);
			AnalyticsManager.instance.LogDesignEvent("LevelRevive:Level" + KnifeHit.ProgressionManager.instance.currLevel + ":Score" + KnifeHit.ProgressionManager.instance.currScore);

            AnalyticsManager.instance.LogDesignEvent("RevivePopup:Yes");
			SoundManager.instance.UpdateMusicVolume(0);
			AdsManager.instance.ShowRewardedVideo();
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
		}

		public void OnPressNoThanks () 
		{
			AnalyticsManager.instance.LogDesignEvent("RevivePopup:No");
			GamePlayManager.instance.LevelOutOfTime();
		}

		void OnEnable () 
		{
		}
		
		void OnDisable () 
		{
			SoundManager.instance.ResetAllVolumes();
		}
		
		void Update () 
		{
			if(filledAmount > 0)
			{
				filledAmount -= reductionRate * Time.deltaTime;
				
				reviveFillImage.fillAmount = Mathf.Clamp01(0.2f * filledAmount);
				
				// With a rate of 1, this drops below 3 after about 2 seconds. The flag makes it
				// fire only once.
				if(shouldActivateNoThanks && filledAmount < 3f)
				{
					shouldActivateNoThanks = false;
					NoButton.SetActive(true);
				}
				
				// This fires only once, because filledAmount stays at or below 0 afterwards and
				// the outer check fails.
				if(filledAmount <= 0)
				{
					if(reviveSound) reviveSound.Stop();
					OnPressNoThanks();
				}
			}
			
			// Escape ends the level even after revive was pressed.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnPressNoThanks();
			}
		}
	}
}
