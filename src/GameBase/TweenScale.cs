using UnityEngine;

namespace GameBase
{
	/// <summary>
	/// Once enabled, grows its object's scale from zero to one over duration seconds, then
	/// disables itself.
	/// </summary>
	public class TweenScale : MonoBehaviour 
	{
		public float duration = 0.5f;
		private float time;

		void OnEnable () 
		{
			time = 0;
		}

		void Update () 
		{
			time += Time.deltaTime;
			transform.localScale = Vector3.one * Mathf.Min(time / duration, 1f);

			if(time >= duration)
			{
				enabled = false;
			}
		}
	}
}
