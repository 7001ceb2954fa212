using GameBase;
using UnityEngine;

namespace KnifeHit
{
	/// <summary>
	/// Thrown straight up from where it rests. A hit or a miss puts it back there.
	/// </summary>
	public class Knife : MonoBehaviour
	{
		public float speed = 2400;

		Rigidbody2D rb2D;
		Vector3 restPos;
		bool isThrown;

		void Awake()
		{
			rb2D = GetComponent<Rigidbody2D>();
			restPos = transform.localPosition;
		}

		/// <summary>
		/// One throw at a time; a throw while the knife flies does nothing.
		/// </summary>
		public void Throw()
		{
			if (isThrown)
				return;

			isThrown = true;
			rb2D.velocity = new Vector2(0, speed);
		}

		public void OnHitTarget(bool isHit, Transform target)
		{
			isThrown = false;
			rb2D.velocity = Vector2.zero;
			transform.localPosition = restPos;

			if (isHit)
				ProgressionManager.instance.OnKnifeHit();
			else
				GamePlayManager.instance.OnMissedTarget();
		}
	}
}
