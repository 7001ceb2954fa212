/*
 * Rotates through a fixed pool of SplashHandler objects. Each call starts the next one at the hit
 * point, moved to the manager's depth, and wraps around to reuse the oldest.
 */
using KnifeHit;
using UnityEngine;
using UnityEngine.UI;
using GameBase;

namespace KnifeHit
{
	public class SplashManager : MonoBehaviour
	{
		public static SplashManager instance;
		public SplashHandler[] allSplashes;
		int currIndex;

		void Awake()
		{
			instance = this;
		}

		public void ActivateSplash(Vector3 onWorldPos, Color splashColor)
		{
			onWorldPos.z = transform.position.z;
			allSplashes[currIndex].EnableSplash(onWorldPos, splashColor);
			currIndex = ((currIndex + 1) % allSplashes.Length);
		}

	}
}
