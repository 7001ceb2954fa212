/*
 * Keeps a fixed pool of Target components and launches fruits onto free ones; a target counts as
 * free while isCut is true. LaunchLevel uses the designed Level entry indexed by score, or three
 * generated rows once the score passes the designed levels. Launch uses hand-written layouts for
 * scores 0 to 9 and random target types above. Both first clear every live fruit, reset
 * spawnedTargets and advance the fruit type between groups, wrapping through 13 values.
 */
using System;
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class TargetSpawner : MonoBehaviour
	{
		public int spawnedTargets;

		public Target[] allTargets;
		public Level[] allLevels;
		public AnimCurvePair[] allanimCurves;
		int currTargetIndex;

		public void LaunchLevel(int withScore, FruitType withFruit)
		{
			ClearAllFruits();

			spawnedTargets = 0;

			int noOfMultiSpawn = 1;
			// score
			if (withScore < allLevels.Length)
			{
				Level currLevel = allLevels[withScore];
				int length = currLevel.allFruits.Length;
				for (int i = 0; i < length; i++)
				{
					// Each entry launches noOfFruits copies on one curve, each started timeDiff
					// earlier so they trail one another; for example, startTime 0.5 and timeDiff
					// 0.2 give 0.5, 0.3 and 0.1.
					noOfMultiSpawn = currLevel.allFruits[i].noOfFruits;
					for (int j = 0; j < noOfMultiSpawn; j++)
					{
						allTargets[
							GetAvailableLaunchIndex()
							].LaunchWithAnimCurve(
								withScore,
								withFruit,
								currLevel.allFruits[i].targetType,
								currLevel.allFruits[i].animCurvePair,
								currLevel.allFruits[i].startTime - currLevel.allFruits[i].timeDiff * j,
								1,
								currLevel.allFruits[i].floor,
								currLevel.allFruits[i].doMove,
								currLevel.allFruits[i].horizonScale
							);
					}
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
				}
			}
			else
			{
				int length = 3;
				for (int i = 0; i < length; i++)
				{
					// Integer Random.Range excludes the upper bound, so the copy count runs from 2
					// up to min(ceil(score/2), 6) - 1, for example 2 to 4 at score 10.
					noOfMultiSpawn = UnityEngine.Random.Range(2,UnityEngine.Mathf.Min(UnityEngine.Mathf.CeilToInt(withScore*0.5f),6));

					LevelFruit currFruit = new LevelFruit();
					currFruit.animCurvePair = allanimCurves[UnityEngine.Random.Range(0, allanimCurves.Length)];
					currFruit.startTime = UnityEngine.Random.Range(-0.5f, 0);
					currFruit.timeDiff = UnityEngine.Random.Range(0.15f, 0.25f);
					// Each row mirrors its curve horizontally at random, and row i uses height
					// fraction i - 1, giving rows at -200, 0 and 200.
					currFruit.horizonScale = UnityEngine.Random.Range(0f, 1f) >= 0.5f ? 1: -1;
					for (int j = 0; j < noOfMultiSpawn; j++)
					{
						allTargets[
							GetAvailableLaunchIndex()
							].LaunchWithAnimCurve(
								withScore,
								withFruit,
								 TargetType.simple,
								currFruit.animCurvePair,
								currFruit.startTime - currFruit.timeDiff * j,
								1,
								i-1,
								true,
								currFruit.horizonScale
							);
					}
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
				}
			}
		}

		public void Launch(int withScore, FruitType withFruit)
		{
			ClearAllFruits();

			spawnedTargets = 0;
			// A height fraction of -1, 0 or 1 places the fruit on the low, middle or high row, and
			// the last argument decides whether it moves along its curve.
			switch (withScore)
			{
				case 0:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, false);
					break;

				case 1:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 1, false);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 0f, false);
					break;

				case 2:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, false);
					break;

				case 3:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 0f, false);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, false);
					break;

				case 4:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, true);
					break;

				case 5:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 1, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, false);
					break;

				case 6:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 1, false);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 0f, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, false);
					break;

				case 7:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 1, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 0f, false);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, true);
					break;

				case 8:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 1, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 0f, false);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.boss, -1, true);
					break;

				case 9:
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, 1, false);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.boss, 0f, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, TargetType.simple, -1, true);
					break;

				default:
					// Max(0, Range(-3, 3)) yields 0 for four of the six integers from -3 to 2, and
					// 1 or 2 for one each.
					LaunchAvailableFruit(withScore, withFruit, (TargetType)Mathf.Max(0, UnityEngine.Random.Range(-3, 3)), 1, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, (TargetType)Mathf.Max(0, UnityEngine.Random.Range(-3, 3)), 0f, true);
					withFruit = (FruitType)(((int)withFruit + 1) % 13);
					LaunchAvailableFruit(withScore, withFruit, (TargetType)Mathf.Max(0, UnityEngine.Random.Range(-3, 3)), -1, true);
					break;
			}
		}

		/// <summary>
		/// Launches on the first free target in array order and counts it. If every target is busy,
		/// it logs an error and launches nothing.
		/// </summary>
		void LaunchAvailableFruit(int withScore, FruitType withFruit, TargetType newTargetType, float heightFraction, bool shouldMove)
		{
			for (int i = 0; i < allTargets.Length; i++)
			{
				if (allTargets[i].isCut)
				{
					spawnedTargets++;
					allTargets[i].LaunchWithDifficulty(withScore, withFruit, newTargetType, 1, heightFraction, shouldMove);
					return;
				}
			}

			Debug.LogError("No Target is available");
		}
		/// <summary>
		/// Uses the same first-free search, returning the index and counting the spawn, or -1 when
		/// every target is busy.
		/// </summary>
		int GetAvailableLaunchIndex()
		{
			for (int i = 0; i < allTargets.Length; i++)
			{
				if (allTargets[i].isCut)
				{
					spawnedTargets++;
					return i;
				}
			}

			return -1;
		}


		/// <summary>
		/// Fills fixed slots 0, 1 and 2 at height fractions -1, 0 and 1, skipping busy slots. The
		/// fruit type still advances per slot, wrapping through 5 values.
		/// </summary>
		public void LaunchWithDifficulty(int newDifficulty,
			FruitType newFruit, TargetType newTargetType, int totalNoOfHits = 1)
		{
			if (allTargets[0].isCut)
				allTargets[0].LaunchWithDifficulty(newDifficulty, newFruit, newTargetType, 1, -1, true);

			newFruit = (FruitType)(((int)newFruit + 1) % 5);
			if (allTargets[1].isCut)
				allTargets[1].LaunchWithDifficulty(newDifficulty, newFruit, newTargetType, 1, 0, true);

			newFruit = (FruitType)(((int)newFruit + 1) % 5);
			if (allTargets[2].isCut)
				allTargets[2].LaunchWithDifficulty(newDifficulty, newFruit, newTargetType, 1, 1, true);
		}

		/// <summary>
		/// Steps currTargetIndex round-robin and keeps it if that target is free; otherwise takes
		/// the first free target from index 0. It returns false, leaving the stepped index, when
		/// none is free.
		/// </summary>
		bool UpdateFreeTargetIndex()
		{
			currTargetIndex++;
			currTargetIndex = currTargetIndex % allTargets.Length;
			if (allTargets[currTargetIndex].isCut)
				return true;

			for (int i = 0; i < allTargets.Length; i++)
			{
				if (allTargets[i].isCut)
				{
					currTargetIndex = i;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Counts targets holding a live fruit, that is, with isCut false.
		/// </summary>
		public int TotalBusyTargets()
		{
			int totalTargets = 0;
			for (int i = 0; i < allTargets.Length; i++)
			{
				if (!allTargets[i].isCut)
				{
					totalTargets++;
				}
			}
			return totalTargets;
		}

		/// <summary>
		/// ClearFruit sets isCut, so afterwards every target is free.
		/// </summary>
		public void ClearAllFruits()
		{
			for (int i = 0; i < allTargets.Length; i++)
			{
				if (!allTargets[i].isCut)
				{
					allTargets[i].ClearFruit();
				}
			}
		}
	}

}
