/*
 * Plays splash animations from a fixed pool in rotation. Each call moves the next Animator to the
 * hit point at the manager's depth, tints its Image fully opaque and triggers it, reusing the
 * oldest once every entry has been used.
 */
using KnifeHit;
using UnityEngine;
using UnityEngine.UI;
using GameBase;

namespace KnifeHit
{
	public class SplashAnimManager : MonoBehaviour
	{
		public static SplashAnimManager instance;
		public Animator[] allSplashes;
		public int currIndex;

		void Awake()
		{
			instance = this;
		}

		public void ActivateSplash(Vector3 onWorldPos, Color splashColor)
		{
			splashColor.a = 1;
			onWorldPos.z = transform.position.z;

			allSplashes[currIndex].transform.position = onWorldPos;
			allSplashes[currIndex].GetComponent<Image>().color = splashColor;

			allSplashes[currIndex].SetTrigger("splash");
			currIndex = ((currIndex + 1) % allSplashes.Length);
		}

	}
}
