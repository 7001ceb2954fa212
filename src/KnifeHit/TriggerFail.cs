/*
 * Fails the throw when an object tagged Player enters this trigger, calling OnHitTarget(false,
 * null) on the 2D knife for 2D contacts or on the 3D knife for 3D contacts. It logs an error if
 * that knife is unassigned.
 */
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class TriggerFail : MonoBehaviour
	{
		public Knife knife;
		public Knife3D knife3D;

		void OnTriggerEnter2D(Collider2D col)
		{
			if (col.CompareTag("Player"))
			{
				if (knife)
				{
					knife.OnHitTarget(false, null);
				}
				else
				{
					Debug.LogError("Knife not assigned");
				}
			}
		}
		void OnTriggerEnter(Collider other)
		{
			if (other.CompareTag("Player"))
			{
				if (knife3D)
				{
					knife3D.OnHitTarget(false, null);
				}
				else
				{
					Debug.LogError("Knife3D not assigned");
				}
			}
		}
	}
}
