using UnityEngine;

namespace GameBase
{
	/// <summary>
	/// Carries its object from one point to another in the given time, then destroys it.
	/// </summary>
	public class RectTranslate : MonoBehaviour 
	{
		private Vector3 from;
		private Vector3 to;
		private float duration;
		private float time;

		public void StartMovement (Vector3 from, Vector3 to, float duration) 
		{
			this.from = from;
			this.to = to;
			this.duration = duration;
			time = 0;
			transform.position = from;
		}

		void Update () 
		{
			time += Time.deltaTime;
			transform.position = from + (to - from) * Mathf.Min(time / duration, 1f);

			if(time >= duration)
			{
				Destroy(gameObject);
			}
		}
	}
}
