/*
 * Looks up the selected weapon and per-weapon unlock flags, both kept in UserPrefs by index into
 * allWeapons; unlocking saves immediately.
 */
using UnityEngine;
using GameBase;

namespace GameBase
{
	public class WeaponsManager : MonoBehaviour {
	
		public static WeaponsManager instance;

		public Weapon[] allWeapons;

		void Awake()
		{
			instance									= this;
		}

		public Weapon CurrentWeapon()
		{
			return allWeapons[UserPrefs.currentWeapon];
		}

		public bool IsWeaponUnlocked(int weaponIndex)
		{
			return UserPrefs.weaponUnlockArray[weaponIndex];
		}

		public void UnlockWeapon(int weaponIndex)
		{
			UserPrefs.weaponUnlockArray[weaponIndex]	= true;
			UserPrefs.Save();
		}
	}
}
