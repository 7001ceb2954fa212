/*
 * Turns input into a knife throw during gameplay. It accepts a new touch in the lower 80% of the
 * screen, or a left mouse press when no touches exist.
 */
using GameBase;
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class InputHandler : MonoBehaviour
	{
		public Knife knife;

		float lastTouchTime;
		public float delayTime = 0.5f;
		// Update is called once per frame
		void Update()
		{
			if (Input.touchCount > 0)
			{
				foreach (Touch t in Input.touches)
				{
					if (t.phase == TouchPhase.Began)
					{
						if (t.position.y < 0.8f * Screen.height)
						{
							HandlePress();
						}
					}
				}
			}
			else if (Input.GetMouseButtonDown(0))
			{
				HandlePress();
			}
		}

		void HandlePress()
		{
			// lastTouchTime holds the earliest time the next press is accepted, so with delayTime
			// 0.5 a second tap 0.3 s later is dropped.
			if (Time.time > lastTouchTime && GamePlayManager.instance.isGamePlay)
			{
				lastTouchTime = Time.time + delayTime;

				GameManager.instance.ChangeSoundState(GameBase.SoundState.PlayerMove);

				knife.Throw();
			}
		}

		public void OnNewLevelSpawn()
		{

		}
	}
}
