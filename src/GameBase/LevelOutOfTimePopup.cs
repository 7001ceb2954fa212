/*
 * Results popup shown when a run ends. On Start it raises the best score if it was beaten and
 * fills in the level, best and current score labels. It then credits the current score as coins
 * and animates them flying into the total. The double-coins button is shown only when a rewarded
 * ad is available. DoubleCoins, a separate public entry point, credits the same amount once more,
 * and isDoubled limits that to one time. Enabling the popup mutes music and plays the fail sound,
 * and disabling it restores volumes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace GameBase
{
	public class LevelOutOfTimePopup : MonoBehaviour 
	{
		public Text currLevel;
		public Text bestScoreText;
		public Text bestScore;
        public Text currScore;
        public GameObject doubleCoins;
		public AudioSource coinsAudio;
		public Text totalCoinsText;
		private int currCoins;
		private bool isDoubled;
		
		void Start () 
		{
            if(KnifeHit.ProgressionManager.instance.currScore > UserPrefs.bestScore)
            {
                UserPrefs.bestScore = KnifeHit.ProgressionManager.instance.currScore;
                bestScoreText.text = "NEW BEST!";
                bestScoreText.GetComponent<TweenScale>().enabled = true;
                // The new-best label starts at zero scale when its TweenScale is switched on.
                bestScoreText.transform.localScale = Vector3.zero;
            }

            currLevel.text = "level " + KnifeHit.ProgressionManager.instance.currLevel;
			bestScore.text = UserPrefs.bestScore.ToString();
            currScore.text = KnifeHit.ProgressionManager.instance.currScore.ToString();
            doubleCoins.SetActive(AdsManager.instance.isRadAvailable);

			// The total is read before AddCoins, so the label starts at the old total and AddCoin
			// counts it up once per flying coin. For example, a total of 40 with a score of 12
			// shows 40 and counts up to 52.
			currCoins = CoinsManager.instance.TotalCoins;
			totalCoinsText.text = currCoins.ToString();
			
            CoinsManager.instance.AddCoins(KnifeHit.ProgressionManager.instance.currScore);
            StartCoroutine(CoinsAnimation());

            // Saves the prefs, including any new best score set above.
            UserPrefs.Save();
		}
		
		public void ShowRAdToDoubleCoins () 
		{
			doubleCoins.SetActive(false);
			
			SoundManager.instance.UpdateMusicVolume(0);
			AdsManager.instance.ShowRewardedVideo();
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
		}

		public void DoubleCoins () 
		{
			// Only the first call credits coins. Any later call returns at once.
			if(isDoubled) return;
			
			// The total is read again here, so the second count-up starts from the amount already
			// credited.
			currCoins = CoinsManager.instance.TotalCoins;
			totalCoinsText.text = currCoins.ToString();
			
            CoinsManager.instance.AddCoins(KnifeHit.ProgressionManager.instance.currScore);
            StartCoroutine(CoinsAnimation());
			
			UserPrefs.Save();
			
			isDoubled = true;
		}
		
		/// <summary>
		/// Waits 1 s, then plays the coin sound at the current sound volume with a slight random
		/// pitch. It spawns one coin per score point, one per frame, and each coin moves from the
		/// score label to the total label over 2 s. A score of 0 spawns nothing, and the sound
		/// stops 0.5 s later.
		/// </summary>
		IEnumerator CoinsAnimation () 
		{
			yield return new WaitForSeconds(1f);
			
			coinsAudio.volume = UserPrefs.soundVolume;
			coinsAudio.pitch = Random.Range(0.9f, 1.1f);
			coinsAudio.Play();
			
			for(int i = 0; i < KnifeHit.ProgressionManager.instance.currScore; i++)
			{
				// The prefab is loaded by name on each pass. It must sit in a Resources folder and
				// carry a RectTranslate component.
				GameObject tempObj = Instantiate(Resources.Load("FlyingCoin") as GameObject);
				tempObj.transform.SetParent(transform);
                tempObj.GetComponent<RectTranslate>().StartMovement(currScore.transform.position, totalCoinsText.transform.position, 2f);
				
				// Each spawn schedules one increment 0.5 s later, so the counter rises by exactly
				// the score.
				Invoke("AddCoin", 0.5f);
				
				yield return null;
			}
			
			yield return new WaitForSeconds(0.5f);
			
			coinsAudio.Stop();
		}
		
		void AddCoin () 
		{
			currCoins ++;
			totalCoinsText.text = currCoins.ToString();
		}
		
		public void OnPressHome () 
		{
			AdsManager.instance.ShowAd();
			
			GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			MenuManager.instance.SwitchToOrderedMenu(GameState.MainMenu);
		}
		
		public void OnPressRestart () 
		{
			AdsManager.instance.ShowAd();

			GameManager.instance.ChangeState(GameState.LoadingMenu, SoundState.ButtonClickSound);
		}
		
		void OnEnable () 
		{
			SoundManager.instance.UpdateMusicVolume(0);
			GameManager.instance.ChangeSoundState(SoundState.LevelFail);
		}
		
		void OnDisable () 
		{
			SoundManager.instance.ResetAllVolumes();
		}
		
		void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnPressHome();
			}
		}
	}
}
