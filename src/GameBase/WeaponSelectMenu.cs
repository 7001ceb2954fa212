using UnityEngine;

namespace GameBase
{
	public class WeaponSelectMenu : MonoBehaviour {

		public static WeaponSelectMenu instance;

		/// <summary>
		/// The tiles, in the order of WeaponsManager.allWeapons.
		/// </summary>
		public WeaponHandler[] weaponHandlers;

		void Awake()
		{
			instance										= this;
		}

		void Start () {
			UpdateTiles ();
		}

		/// <summary>
		/// An unlocked weapon becomes the current one. A locked one is bought first, if the coins
		/// allow it; otherwise nothing changes.
		/// </summary>
		public void SelectKnife(int index)
		{
			if (!WeaponsManager.instance.IsWeaponUnlocked (index)) {

				if (!CoinsManager.instance.DeductCoins (WeaponsManager.instance.allWeapons [index].cost)) {
					return;
				}

				WeaponsManager.instance.UnlockWeapon (index);
			}

			UserPrefs.currentWeapon							= index;
			UserPrefs.Save ();

			GameManager.instance.ChangeSoundState (SoundState.ButtonClickSound);
			UpdateTiles ();
		}

		private void UpdateTiles()
		{
			for (int i = 0; i < weaponHandlers.Length; i++) {
				weaponHandlers [i].UpdateActiveStatus (i == UserPrefs.currentWeapon);
				weaponHandlers [i].UpdateStatus ();
			}
		}

		/// <summary>
		/// Returns to the state that MainMenu.ShowWeaponsMenu saved.
		/// </summary>
		public void OnBack()
		{
			GameManager.instance.ChangeSoundState (SoundState.ButtonClickSound);
			GameManager.instance.ReturnToPreviousSavedState ();
		}

		void Update () {

			if (Input.GetKeyDown (KeyCode.Escape)) {
				OnBack ();
			}
		}
	}
}
