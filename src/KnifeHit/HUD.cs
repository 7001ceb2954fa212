/*
 * Writes the level, score and coin values into UI texts and the level fill bar. The pause button
 * pauses the game and plays the click sound only while gameplay is running. ResetValues reads
 * coins from CoinsManager's total.
 */
using KnifeHit;
using UnityEngine;

using UnityEngine.UI;
using GameBase;

namespace KnifeHit
{
	public class HUD : MonoBehaviour
	{
		public Image levelFillImage;
		public Text levelText;
		public Text scoreText;
		public Text coinsText;
		public void ResetValues()
		{
			coinsText.text = CoinsManager.instance.TotalCoins + "";
		}

		public void UpdateLevel(int currLevel, float fillAmount)
		{
			levelText.text = "Level " + currLevel;
			levelFillImage.fillAmount = fillAmount;
		}

		public void UpdateScore(int newScore)
		{
			scoreText.text = newScore + "";
		}

		public void OnClickPause()
		{
			if (GamePlayManager.instance.isGamePlay)
			{
				GamePlayManager.instance.PauseGame();
				GameManager.instance.ChangeSoundState(SoundState.ButtonClickSound);
			}
		}
	}
}
