/*
 * Keeps the player's coin balance, read from UserPrefs when the component is enabled and written
 * back and saved when it is disabled. Public add and deduct reject negative amounts, and a
 * deduction larger than the balance fails instead of going below zero.
 */
using UnityEngine;

namespace GameBase
{
	public class CoinsManager : MonoBehaviour {

		public static CoinsManager instance;

		[SerializeField] private int totalCoins;

		public int TotalCoins {
			get {
				return totalCoins;
			}
		}

		void Awake()
		{
			instance									= this;
			DontDestroyOnLoad (this.gameObject);
		}

		void OnEnable()
		{
			UserPrefs.Load();
			totalCoins									= UserPrefs.totalCoins;
		}

		void OnDisable()
		{
			UserPrefs.totalCoins						= totalCoins;
			UserPrefs.Save();
		}

		public bool AddCoins(int newCoins)
		{
			if (newCoins >= 0) 
			{
				ForceAddCoins (newCoins);
				return true;
			} 
			else
			{
				return false;
			}
		}

		public bool CanDeductCoins(int coinsToDeduct)
		{
			if (coinsToDeduct < 0) 
			{
				return false;
			}
			else
			{
				return (coinsToDeduct <= totalCoins);
			}
		}

		public bool DeductCoins(int coinsToDeduct)
		{
			if(CanDeductCoins(coinsToDeduct))
			{
				ForceAddCoins (-coinsToDeduct);
				return true;
			}
			else
			{
				return false;
			}
		}

		private void ForceAddCoins(int newCoins)
		{
			// Mirrors the new total into UserPrefs without calling Save, so it persists only at
			// the next save.
			totalCoins									= totalCoins + newCoins;
			UserPrefs.totalCoins						= totalCoins;
		}
	}
}
