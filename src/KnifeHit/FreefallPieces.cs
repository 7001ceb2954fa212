/*
 * Launches a two-piece cut fruit and then removes it. Awake caches each piece's local position and
 * rotation. ResetDisableTime restores those poses, clears velocity, spins the pieces in opposite
 * directions and pushes them apart. Update destroys the whole object one second after that.
 */
using System;
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class FreefallPieces : MonoBehaviour
	{
		public Rigidbody leftPiece, rightPiece;
		Vector3 localLeftPos, localRightPos;
		Quaternion localLeftRot, localRightRot;

		float remainingTimeToDisable = 1;

		void Awake()
		{
			SaveValues();
		}
		void SaveValues()
		{
			localLeftPos = leftPiece.transform.localPosition;
			localRightPos = rightPiece.transform.localPosition;

			localLeftRot = leftPiece.transform.localRotation;
			localRightRot = rightPiece.transform.localRotation;
		}
		void ResetValues()
		{
			leftPiece.transform.localPosition = localLeftPos;
			rightPiece.transform.localPosition = localRightPos;

			leftPiece.transform.localRotation = localLeftRot;
			rightPiece.transform.localRotation = localRightRot;
		}

		void OnEnable()
		{
		}

		public void ResetDisableTime()
		{
			ResetValues();
			remainingTimeToDisable = 1;

			leftPiece.velocity = Vector3.zero;
			rightPiece.velocity = Vector3.zero;



			// The left piece spins with positive y and the right piece with negative y, so they
			// turn away from each other.
			leftPiece.angularVelocity = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(1f, 3f), UnityEngine.Random.Range(-1f, 1f));
			rightPiece.angularVelocity = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-3f, -1f), UnityEngine.Random.Range(-1f, 1f));

			// The force is 50 to 100 units, leftward for the left piece and rightward for the
			// right piece.
			leftPiece.AddForce(Vector3.right * UnityEngine.Random.Range(-50f, -25f) * 2);
			rightPiece.AddForce(Vector3.right * UnityEngine.Random.Range(25f, 50f) * 2);
		}

		void Update()
		{
			// The timer stops counting once it reaches zero, so destruction is requested a single
			// time.
			if (remainingTimeToDisable > 0)
			{
				remainingTimeToDisable -= Time.deltaTime;
				if (remainingTimeToDisable <= 0)
				{
					PleaseDisable();
				}
			}
		}
		public void PleaseDisable()
		{
			Destroy(this.gameObject);
		}
	}
}
