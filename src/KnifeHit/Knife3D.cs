using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	/// <summary>
	/// The knife of the 3D scene. Follow2DPoint keeps it on the knife, and what it hits is handed
	/// on to that knife.
	/// </summary>
	public class Knife3D : MonoBehaviour
	{
		public Knife knife;

		public void OnHitTarget(bool isHit, Transform target)
		{
			knife.OnHitTarget(isHit, target);
		}
	}
}
