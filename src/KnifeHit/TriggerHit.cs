/*
 * Forwards an object tagged Player that enters this trigger to the parent's Target as a knife hit.
 */
using GameBase;
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class TriggerHit : MonoBehaviour
	{
		void OnTriggerEnter2D(Collider2D col)
		{
			if (col.CompareTag("Player") && transform.parent.GetComponent<Target>())
			{
				transform.parent.GetComponent<Target>().KnifeHit(col.transform);
			}
		}
	}
}
