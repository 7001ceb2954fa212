/*
 * Moves and cuts one fruit target. Launching asks FruitsHandler for the fruit, which sets
 * targetTransform, boxCol2D and rb2D, then places it. Update moves that fruit by target type:
 * simple targets follow animation curves, boss targets are steered by forces, and monster targets
 * get a fixed velocity toward random waypoints. Boss and monster movement waits for
 * OnFinishedVerticalMovement. KnifeHit cuts the fruit and sets isCut, which frees the target for
 * TargetSpawner, and notifies the knife.
 */
using System;
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(FruitsHandler))]
	public class Target : MonoBehaviour
	{
		public Knife knife;

		FruitsHandler fruitsHandler;
		[SerializeField]
		FruitType fruitType;
		[SerializeField]
		TargetType targetType;
		[HideInInspector]
		public Transform targetTransform;
		[HideInInspector]
		public BoxCollider2D boxCol2D;
		public Rigidbody2D rb2D;
		Animator animator;

		/// <summary>
		/// Fruit positions are local, centred at (0, 200), with offsets scaled by radius 200.
		/// </summary>
		Vector2 centerPos = new Vector2(0, 200);
		float radius = 200;
		public AnimationCurve animCurveH;
		public AnimationCurve animCurveV;
		float currCurveTime;
		float randHeight;


		int difficulty;

		float horizontalScale = 1;

		public int totalSpawnPos = 3;
		public int lastSpawnPos = 1;

		public bool isCut = true;
		public int remainingHits;

		[SerializeField]
		bool isMoving;
		Vector2 targetPos;
		Vector2 currentPos;
		Vector2 targetDir;
		Vector2 normalDir;
		Vector2 stopForce;
		float dirSpeed;

		public float maxVelocity = 10;
		public float stopM = 50;
		public float dirM = 0.5f;


		void Awake()
		{
			animator = GetComponent<Animator>();
			fruitsHandler = GetComponent<FruitsHandler>();
		}

		public void ClearFruit()
		{
			isMoving = false;
			isCut = true;
			fruitsHandler.DestroyFruit();
		}

		void Update()
		{
			if (isMoving)
			{
				switch (targetType)
				{
					case TargetType.simple:
						// Curve time rises by 0.3 per second plus 0.01 per difficulty level, for
						// example 0.4 per second at difficulty 10.
						currCurveTime += (0.3f + 0.01f * difficulty) * Time.deltaTime;
						PositionTargetWithCurve();
						break;

					case TargetType.boss:
						if (targetTransform)
						{
							HandleRB_movement();
						}
						break;

					case TargetType.monster:
						if (targetTransform)
						{
							HandleRB_speed();
						}
						break;
					default:
						break;
				}
			}
		}

		public void LaunchWithAnimCurve(int newDifficulty, FruitType newFruit, TargetType newTargetType, AnimCurvePair animCurvePair, float startCurveTime, int totalNoOfHits = 1, float heightFraction = -10, bool shouldMove = true, float newHorizontalScale = 1)
		{
			difficulty = newDifficulty;
			fruitType = newFruit;
			targetType = newTargetType;
			horizontalScale = newHorizontalScale;
			remainingHits = 1;
			isMoving = shouldMove;
			animCurveH = animCurvePair.horizontal;
			animCurveV = animCurvePair.vertical;

			// A value of -10 requests a random height; otherwise height is the fraction times the
			// radius, so -1, 0 and 1 give -200, 0 and 200.
			if (heightFraction == -10)
				AssignRandHeight();
			else
				AssignHeight(heightFraction);

			isCut = false;

			// This call must come before the switch, which moves targetTransform, and before the
			// rb2D line below, because UpdateFruit sets both.
			fruitsHandler.UpdateFruit(fruitType);

			switch (targetType)
			{
				case TargetType.simple:
					currCurveTime = startCurveTime;
					PositionTargetWithCurve();
					break;

				case TargetType.boss:
				case TargetType.monster:
					// The speed cap grows with difficulty, for example 3 at difficulty 20, and
					// movement starts only at OnFinishedVerticalMovement.
					maxVelocity = 1 + difficulty / 10f;
					isMoving = false;

					transform.localScale = Vector3.one * UnityEngine.Random.Range(0.9f, 1.1f);

					targetTransform.localPosition = centerPos + new Vector2(radius * UnityEngine.Random.Range(-1.0f, 1.0f), randHeight);
					break;

				default:
					break;
			}

			animator.SetTrigger("appear");
			rb2D.simulated = true;
		}

		public void LaunchWithDifficulty(int newDifficulty, FruitType newFruit, TargetType newTargetType, int totalNoOfHits = 1, float heightFraction = -10, bool shouldMove = true)
		{
			difficulty = newDifficulty;
			fruitType = newFruit;
			targetType = newTargetType;
			remainingHits = 1;
			isMoving = shouldMove;

			if (isMoving && difficulty > 6)
			{
				animCurveH = ProgressionManager.instance.GetUpdatedAnimationCurve();

				// The chance of a vertical bob rises with difficulty: 0 up to difficulty 9, 10% at
				// 10 and 50% at 18. Null turns the bob off.
				if (UnityEngine.Random.Range(0f, difficulty * 0.1f) > 0.9f)
				{
					animCurveV = ProgressionManager.instance.animCurves[0].animCurve;
				}
				else
				{
					animCurveV = null;
				}
			}
			else
			{
				animCurveH = ProgressionManager.instance.GetUpdatedAnimationCurve();
			}

			if (heightFraction == -10)
				AssignRandHeight();
			else
				AssignHeight(heightFraction);

			isCut = false;

			fruitsHandler.UpdateFruit(fruitType);

			switch (targetType)
			{
				case TargetType.simple:
					if (difficulty < 2)
					{

						transform.localScale = Vector3.one;
						lastSpawnPos = 1;
						currCurveTime = 0.5f;

					}
					else
					{
						transform.localScale = Vector3.one * UnityEngine.Random.Range(0.9f, 1.1f);
						// Picks a slot other than the last one. With 3 slots and last 1, Range(2,
						// 4) gives 2 or 3, which wrap to 2 or 0; the curve time then lands inside
						// that slot's third of 0 to 1.
						lastSpawnPos = UnityEngine.Random.Range(lastSpawnPos + 1, lastSpawnPos + totalSpawnPos);
						lastSpawnPos = lastSpawnPos % totalSpawnPos;
						currCurveTime = (lastSpawnPos + UnityEngine.Random.Range(0f, 1f)) / totalSpawnPos;
					}
					PositionTargetWithCurve();
					break;

				case TargetType.boss:
				case TargetType.monster:
					maxVelocity = 1 + difficulty / 10f;
					isMoving = false;

					transform.localScale = Vector3.one * UnityEngine.Random.Range(0.9f, 1.1f);

					targetTransform.localPosition = centerPos + new Vector2(radius * UnityEngine.Random.Range(-1.0f, 1.0f), randHeight);
					break;

				default:
					break;
			}

			animator.SetTrigger("appear");
			rb2D.simulated = true;
		}

		/// <summary>
		/// Cuts the fruit when remainingHits is 1 or less, splitting it by the hitter's position.
		/// It then notifies the hitter's own Knife if it has one, else the assigned knife.
		/// </summary>
		public void KnifeHit(Transform hitTransform)
		{
			if (remainingHits > 1)
			{
			}
			else
			{
				isCut = true;
				fruitsHandler.DestroyAll(hitTransform.position);
			}
			remainingHits--;
			if (hitTransform.GetComponent<Knife>())
			{
				hitTransform.GetComponent<Knife>().OnHitTarget(true, targetTransform);
			}
			else
			{
				knife.OnHitTarget(true, targetTransform);
			}
		}

		public void OnFinishedVerticalMovement()
		{
			if (rb2D)
			{
				rb2D.simulated = true;
			}
			else
			{
				Debug.LogWarning("rb2D is missing / none");
			}

			if (targetType != TargetType.simple)
			{
				isMoving = true;
			}
		}

		void AssignRandHeight()
		{
			AssignHeight(UnityEngine.Random.Range(-1f, 1f));
		}
		void AssignHeight(float vertFraction)
		{
			randHeight = radius * vertFraction;
		}

		/// <summary>
		/// x is the radius times the horizontal curve, mirrored when horizontalScale is -1. A
		/// vertical curve adds a bob of a quarter radius (50), sampled at three times the curve
		/// time.
		/// </summary>
		void PositionTargetWithCurve()
		{
			if (animCurveH != null && targetTransform)
			{
				if (animCurveV != null)
				{
					targetTransform.localPosition = centerPos + new Vector2(horizontalScale * radius * animCurveH.Evaluate(currCurveTime), randHeight + radius * 0.25f * animCurveV.Evaluate(currCurveTime * 3));
				}
				else
				{
					targetTransform.localPosition = centerPos + new Vector2(horizontalScale * radius * animCurveH.Evaluate(currCurveTime), randHeight);
				}
			}
		}

		void HandleRB_movement()
		{
			currentPos = targetTransform.localPosition;
			targetDir = targetPos - currentPos;

			normalDir = targetDir.normalized;
			if (targetDir.sqrMagnitude < 1000)
			{
				UpdateTargetPos();
			}

			// The factor 1 - dot is 0 when heading straight at targetPos and 2 when heading away,
			// so sideways and backward velocity is damped.
			stopForce = -rb2D.velocity * (1 - Vector2.Dot(rb2D.velocity.normalized, normalDir));

			dirSpeed = Vector2.Dot(rb2D.velocity, normalDir);
			// The drive grows with distance and with how far the speed along the direction falls
			// below maxVelocity. A new waypoint is drawn within about 31.6 units (squared distance
			// 1000).
			rb2D.AddForce((stopForce * stopM + targetDir * (maxVelocity - dirSpeed) * dirM) * Time.deltaTime);
		}

		void HandleRB_speed()
		{
			currentPos = targetTransform.localPosition;
			targetDir = targetPos - currentPos;

			normalDir = targetDir.normalized;
			if (targetDir.sqrMagnitude < 100)
			{
				UpdateTargetPos();
			}

			// Velocity is set outright, so monsters move at constant speed, turn instantly and
			// re-aim within 10 units.
			rb2D.velocity = normalDir * maxVelocity;
		}

		void UpdateTargetPos()
		{
			// Waypoints stay within 200 horizontally and 100 vertically of the centre.
			targetPos = centerPos +
				radius * new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-0.5f, 0.5f));
		}
	}
}
