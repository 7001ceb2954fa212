using GameBase;
using UnityEngine;

namespace KnifeHit
{
	[System.Serializable]
	public class DifficultyCurve
	{
		public AnimationCurve animCurve;
	}

	/// <summary>
	/// Runs a level: the score, the HUD, and the next wave once every fruit of the last is cut.
	/// </summary>
	public class ProgressionManager : MonoBehaviour
	{
		public static ProgressionManager instance;

		public Knife knife;
		public TargetSpawner target;
		public HUD hud;
		/// <summary>
		/// Horizontal paths, one for each 10 points of score; the last serves every higher score.
		/// </summary>
		public DifficultyCurve[] animCurves;

		[HideInInspector] public int currLevel;
		[HideInInspector] public int currScore;
		FruitType currFruit;

		void Awake()
		{
			instance = this;
		}

		public AnimationCurve GetUpdatedAnimationCurve()
		{
			return animCurves[Mathf.Min(currScore / 10, animCurves.Length - 1)].animCurve;
		}

		public void UpdateKnife()
		{
			knife.GetComponent<SpriteRenderer>().sprite = WeaponsManager.instance.CurrentWeapon().weaponImg;
		}

		public void StartLevel()
		{
			currScore = 0;
			currLevel = UserPrefs.currentLevel;
			currFruit = (FruitType)UnityEngine.Random.Range(0, 13);

			hud.ResetValues();
			hud.UpdateScore(currScore);
			hud.UpdateLevel(currLevel, 0);

			target.LaunchLevel(currScore, currFruit);
		}

		/// <summary>
		/// The level fill is the share of the wave already cut.
		/// </summary>
		public void OnKnifeHit()
		{
			currScore++;
			GameManager.instance.ChangeSoundState(SoundState.TargetHit);

			hud.UpdateScore(currScore);
			int busyTargets = target.TotalBusyTargets();
			hud.UpdateLevel(currLevel, 1 - (float)busyTargets / target.spawnedTargets);

			if (busyTargets == 0)
			{
				currFruit = (FruitType)(((int)currFruit + 1) % 13);
				target.LaunchLevel(currScore, currFruit);
			}
		}
	}
}
