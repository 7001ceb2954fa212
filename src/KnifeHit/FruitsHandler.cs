/*
 * Owns the visible fruit of one Target. UpdateFruit instantiates the chosen fruit prefab as a
 * child and hands its transform, collider and rigidbody to the Target, which moves that child.
 * When the fruit is cut, DestroyAll replaces it with falling pieces chosen by which side the knife
 * struck, sets them moving, plays the cut sound and splashes, then destroys the fruit.
 */
using System;
using KnifeHit;
using UnityEngine;

using GameBase;

namespace KnifeHit
{
	[RequireComponent(typeof(Target))]
	public class FruitsHandler : MonoBehaviour
	{
		Target target;
		public AllFruits allFruits;

		FruitObj currFruit;
		GameObject currObj;
		GameObject fallingObj;

		void Awake()
		{
			target = GetComponent<Target>();
		}

		public void UpdateFruit(FruitType newFruitType)
		{
			if (currObj)
			{
				Destroy(currObj);
			}

			// The enum's integer value indexes allFruits, so the array order must match the enum.
			currFruit = allFruits.allFruits[(int)newFruitType];
			currObj = Instantiate(currFruit.fruitObj);
			currObj.transform.SetParent(transform);
			currObj.transform.localPosition = Vector3.zero;
			currObj.transform.localScale = Vector3.one * currFruit.relativeScale;
			currObj.SetActive(true);

			target.targetTransform = currObj.transform;
			target.boxCol2D = currObj.GetComponent<BoxCollider2D>();
			target.rb2D = currObj.GetComponent<Rigidbody2D>();
		}

		public void DestroyAll(Vector3 worldKnifePos)
		{
			if (fallingObj)
				Destroy(fallingObj);
			// A negative value means the knife is right of the fruit. For example, fruit x 1.0 and
			// knife x 1.5 give -0.5, so the Right pieces spawn; within 0.3 either way the centred
			// set is used.
			float direcShiftVal = currObj.transform.position.x - worldKnifePos.x;
			if(direcShiftVal < -0.3f)
				fallingObj = Instantiate(currFruit.fallingObjs3D_Right);
			else if (direcShiftVal > 0.3f)
				fallingObj = Instantiate(currFruit.fallingObjs3D_Left);
			else
				fallingObj = Instantiate(currFruit.fallingObjs3D);

			fallingObj.transform.SetParent(null);
			fallingObj.SetActive(true);

			Vector3 pos = currObj.transform.position;
			pos.z = 80;
			fallingObj.transform.position = pos;
			fallingObj.transform.localScale = Vector3.one * currFruit.relativeScale * 0.8f;
			// The pieces object is activated first so that FreefallPieces' Awake has cached the
			// poses before ResetDisableTime restores them. Other prefabs only get a random spin on
			// each child rigidbody.
			if (fallingObj.GetComponent<FreefallPieces>())
			{
				fallingObj.GetComponent<FreefallPieces>().ResetDisableTime();
			}
			else
			{
				AssignRandom3DRigidbodyValues(fallingObj.GetComponentsInChildren<Rigidbody>());
			}

			GameBase.SoundManager.instance.PlayOneShotSound(currFruit.cutAudio, UnityEngine.Random.Range(0.8f, 1.2f));

			if (SplashManager.instance)
				SplashManager.instance.ActivateSplash(currObj.transform.position, currFruit.splashColor);

			if (SplashAnimManager.instance)
				SplashAnimManager.instance.ActivateSplash(currObj.transform.position, currFruit.splashColor);

			Destroy(currObj);
		}

		public void DestroyFruit()
		{
			if (currObj)
				Destroy(currObj);
		}

		/// <summary>
		/// Pushes each 2D piece along x by a random share of its local x, which is away from the
		/// centre for either sign, and adds a random vertical push and spin.
		/// </summary>
		void AssignRandomRigidbodyValues(Rigidbody2D[] allRBs)
		{
			for (int i = 0; i < allRBs.Length; i++)
			{
				allRBs[i].AddForce(new Vector2(UnityEngine.Random.Range(0, 1f) * allRBs[i].transform.localPosition.x, UnityEngine.Random.Range(-20f, 20f)));
				allRBs[i].angularVelocity = UnityEngine.Random.Range(-100f, 100f);
			}
		}
		void AssignRandom3DRigidbodyValues(Rigidbody[] allRBs)
		{
			for (int i = 0; i < allRBs.Length; i++)
			{
				allRBs[i].angularVelocity = new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f));
			}
		}
	}

}
