using UnityEngine;

namespace GameBase
{
	[System.Serializable]
	public class Weapon {

		public Sprite weaponImg;
		/// <summary>
		/// Coins it takes to unlock.
		/// </summary>
		public int cost;
	}
}
