/*
 * Holds the player's progress and settings as static fields that the rest of the game reads and
 * changes directly. The static constructor calls Load on first use, so every field starts from
 * PlayerPrefs or its default. Save writes each field back under its own name, array entries as the
 * name plus their index (e.g. "levelUnlock0"), and then flushes. Booleans go through GetBool and
 * SetBool as the integers 0 and 1.
 */
using UnityEngine;

namespace GameBase
{
	/// <summary>
	/// The player's saved data. Load and Save keep it between runs through PlayerPrefs; episodes
	/// are 1-based, and index 0 of each array is the first episode or weapon.
	/// </summary>
	public static class UserPrefs {

		public static bool isIgnoreAds;
		public static int currentLevel;
		public static int currentEpisode;
		/// <summary>
		/// One entry per episode, defaulting to 1. Unlocking level 2 of episode 1 raises index 0 to
		/// 2.
		/// </summary>
		public static int[] levelUnlockArray						= new int[3];
		public static bool[] episodeUnlockArray						= new bool[3];
		public static int totalCoins;
		public static int bestScore;
		public static bool hasRated;
		public static float musicVolume;
		public static float soundVolume;
		public static bool isVibration;
		public static int currentWeapon;
		public static bool[] weaponUnlockArray						= new bool[10];

		static UserPrefs()
		{
			Load ();
		}

		public static void Load()
		{
			isIgnoreAds												= GetBool ("isIgnoreAds", false);
			currentLevel											= PlayerPrefs.GetInt ("currentLevel", 1);
			currentEpisode											= PlayerPrefs.GetInt ("currentEpisode", 1);
			totalCoins												= PlayerPrefs.GetInt ("totalCoins", 0);
			bestScore												= PlayerPrefs.GetInt ("bestScore", 0);
			hasRated												= GetBool ("hasRated", false);
			musicVolume												= PlayerPrefs.GetFloat ("musicVolume", 1f);
			soundVolume												= PlayerPrefs.GetFloat ("soundVolume", 1f);
			isVibration												= GetBool ("isVibration", true);
			currentWeapon											= PlayerPrefs.GetInt ("currentWeapon", 0);

			// This loop also indexes episodeUnlockArray, so the two arrays must stay the same
			// length.
			for (int i = 0; i < levelUnlockArray.Length; i++) {
				levelUnlockArray [i]								= PlayerPrefs.GetInt ("levelUnlock" + i, 1);
				// Only the first episode and, below, the first weapon are unlocked by default.
				episodeUnlockArray [i]								= GetBool ("episodeUnlock" + i, i == 0);
			}

			for (int i = 0; i < weaponUnlockArray.Length; i++) {
				weaponUnlockArray [i]								= GetBool ("weaponUnlock" + i, i == 0);
			}
		}

		public static void Save()
		{
			SetBool ("isIgnoreAds", isIgnoreAds);
			PlayerPrefs.SetInt ("currentLevel", currentLevel);
			PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
			PlayerPrefs.SetInt ("totalCoins", totalCoins);
			PlayerPrefs.SetInt ("bestScore", bestScore);
			SetBool ("hasRated", hasRated);
			PlayerPrefs.SetFloat ("musicVolume", musicVolume);
			PlayerPrefs.SetFloat ("soundVolume", soundVolume);
			SetBool ("isVibration", isVibration);
			PlayerPrefs.SetInt ("currentWeapon", currentWeapon);

			for (int i = 0; i < levelUnlockArray.Length; i++) {
				PlayerPrefs.SetInt ("levelUnlock" + i, levelUnlockArray [i]);
				SetBool ("episodeUnlock" + i, episodeUnlockArray [i]);
			}

			for (int i = 0; i < weaponUnlockArray.Length; i++) {
				SetBool ("weaponUnlock" + i, weaponUnlockArray [i]);
			}

			PlayerPrefs.Save ();
		}

		private static bool GetBool(string key, bool defaultValue)
		{
			// Only a stored 1 reads as true; any other stored integer, such as 2, reads as false.
			return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
		}

		private static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt (key, value ? 1 : 0);
		}
	}
}
