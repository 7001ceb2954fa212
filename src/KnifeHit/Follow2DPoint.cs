/*
 * Each frame, sets the local position to the target's world x and y, with z at zero.
 */
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class Follow2DPoint : MonoBehaviour
	{
		public Transform targetTransform;

		private void Update()
		{
			transform.localPosition = (Vector2)targetTransform.position;
		}
	}
}
