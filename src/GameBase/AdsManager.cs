/*
 * Wraps the Tapdaq SDK for interstitial, video and rewarded ads as a persistent singleton. Start
 * initialises Tapdaq with two callbacks. OnTapDaqReady queues the first rewarded load, and
 * OnAdAvailable sets the banner and category flags on TapdaqListener. LoadAd alternates
 * interstitial and video requests, IsAdLoaded gates showing by level number, and ShowAd allows at
 * most one ad per 30 seconds. A rewarded view ends in RewardUser, which grants a reward chosen by
 * the current GameState and requests the next one, while Update copies rewarded readiness into
 * isRadAvailable for GamePlayManager.
 */
using UnityEngine;
using GameBase;

namespace GameBase
{
	public class AdsManager : MonoBehaviour {

		public static AdsManager instance;

		/// <summary>
		/// Time.time of the last ad actually shown; starting at 0 blocks every ad during the first
		/// 30 seconds of play.
		/// </summary>
		float lastShowAdCallTime				= 0f;

		/// <summary>
		/// Flipped before every load, so starting at true makes the first request an interstitial,
		/// the next a video, and so on.
		/// </summary>
		private bool loadVideo					= true;

		[HideInInspector] public VoidNoParameters OnRadAvailabilityChanged;
		[HideInInspector] public bool isRadAvailable;

		void Awake()
		{
			instance							= this;
			DontDestroyOnLoad (this.gameObject);
		}

		void Start () {

			InitiateTapdaq ();

		}

		public void InitiateTapdaq()
		{
			TapdaqManager.Instance.InitTapdaq(	OnAdAvailable,                
				OnTapDaqReady 
			);
		}

		//it load only video or interstitial
		public void LoadAd () 
		{
			if (UserPrefs.isIgnoreAds)
				return;
			
			// Nothing new is requested while either ad type is already waiting to be shown.
			if (TapdaqManager.Instance.IsInterstitialAdLoaded || TapdaqManager.Instance.IsVideoAdLoaded)
				return;

			loadVideo							= !loadVideo;
			TapdaqManager.Instance.LoadAd((loadVideo)?AdTypes.Video:AdTypes.Interstitial);
		}

		//it will check video and interstitial ad for availability also 
		//depending on level number it will disable ads on this screen
		public bool IsAdLoaded()
		{
			if (UserPrefs.isIgnoreAds)
				return false;
			
			// Ads are offered only on levels divisible by 3. Multiples of 6 (6, 12) need a video,
			// odd multiples (3, 9) need an interstitial, and a level such as 4 returns false.
			if((UserPrefs.currentLevel % 3) == 0)//adsShowLevelWise
			{
				if ((UserPrefs.currentLevel % 2) == 0)
				{
					return TapdaqManager.Instance.IsVideoAdLoaded;
				}
				else
				{
					return TapdaqManager.Instance.IsInterstitialAdLoaded;
				}
			}
			else
			{
				return false;
			}
		}

		//it will check video and interstitial ad for availability then it will show ad accordingly
		public void ShowAd () 
		{
			if (UserPrefs.isIgnoreAds)
				return;
			
			if (Time.time < lastShowAdCallTime + 30) {
				return;
			}
			// Interstitials take priority over videos. The timestamp changes only when something
			// is shown, so a call with nothing loaded does not restart the 30-second wait.
			if (TapdaqManager.Instance.IsInterstitialAdLoaded) {
				lastShowAdCallTime = Time.time;
				TapdaqManager.Instance.ShowInterstitial ();
			} else if (TapdaqManager.Instance.IsVideoAdLoaded) {
				lastShowAdCallTime = Time.time;
				TapdaqManager.Instance.ShowVideo ();
			}
		}

		public void OnAdAvailable(AdTypes type, AdSizes size)
		{
			Debug.Log("Demo: Ad Is Available");

			if (type == AdTypes.Banner && size == AdSizes.Small)
			{
				TapdaqListener.instance.OverCploadedSmall	= true;
			}

			if (type == AdTypes.Banner && size == AdSizes.Large)
			{
				TapdaqListener.instance.OverCploadedLarge	= true;
				TapdaqListener.instance.OverCploadedSmall	= true;
			}

			else if (type == AdTypes.CPCategory)
			{
				TapdaqListener.instance.CategoryCploaded	= true;
			} 
			
			if (type == AdTypes.Banner)
			{
				if(size == AdSizes.Large || size == AdSizes.Small)
				{
					if(GameManager.instance.CurrGameState == GameState.MainMenu)
					{
					}
				}
			}
		}

		public void OnTapDaqReady()
		{
			RequestRewardedVideo ();
		}

		private void RequestRewardedVideo() 
		{
			if (!TapdaqManager.Instance.IsRewardedAdReady ()) {
				TapdaqManager.Instance.LoadAd (AdTypes.Rewarded);
			}
		}

		public void LoadRewardedVideo()
		{
			RequestRewardedVideo();
		}

		public void ShowRewardedVideo()
		{
			if (TapdaqManager.Instance.IsRewardedAdLoaded) {
				TapdaqManager.Instance.ShowRewardedVideo (RewardUser);
			}
			else 
			{
				Debug.LogError("AdsManager.ShowRewardedVideo called when there is no rewarded video loaded!");
			}
		}

		public void RewardUser(Tapdaq.TDVideoReward videoReward)
		{
			if (videoReward.RewardValid) 
			{
				switch (GameManager.instance.CurrGameState) 
				{
					case GameState.SkipLevelPopup:
						{
							GamePlayManager.instance.RewardUserSkipLevel();
							break;
						}
					case GameState.UnlockLevelPopup:
						{
							// Episodes are 1-based here, so currentEpisode 2 bumps the unlocked
							// level count at index 1.
							UserPrefs.levelUnlockArray[UserPrefs.currentEpisode - 1]++;
							GameManager.instance.ReturnToPreviousSavedState();
							break;
						}
					case GameState.ShowSolutionPopup:
						{
							GameManager.instance.ReturnToPreviousSavedState();
							GamePlayManager.instance.PlayLevelSolution();
							break;
						}
					case GameState.LevelRevivePopup:
						{
							GamePlayManager.instance.Revive();
							break;
						}
					case GameState.LevelOutOfTimePopup:
						{
							LevelOutOfTimePopup outOfTimePopup		= PopupManager.instance.GetComponentInChildren<LevelOutOfTimePopup>();
							if (outOfTimePopup) 
							{
								outOfTimePopup.DoubleCoins();
							}
							break;
						}
				}
			}

			// Runs whether or not the reward was valid, so a new rewarded ad is requested after
			// every view.
			LoadRewardedVideo();
		}
			
		void Update () {
			// Flips the flag only on a mismatch, keeping it equal to IsRewardedAdLoaded each
			// frame.
			if (isRadAvailable != TapdaqManager.Instance.IsRewardedAdLoaded) {
				isRadAvailable					= !isRadAvailable;
			}
		}
	}
}
