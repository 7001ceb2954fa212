/*
 * Animates one splash sprite. It appears at the hit point with a random spin, grows from
 * startScale to a random 0.3 to 0.5 while fading from alpha 1 to 0.6, then fades to endAlpha.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameBase;
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class SplashHandler : MonoBehaviour
	{
		public SpriteRenderer spriteRenderer;
		float startScale;
		float endScale = 0.5f;

		float startAlpha = 1;
		float midAlpha = 0.6f;
		float endAlpha;

		public void EnableSplash(Vector3 onWorldPos, Color splashColor)
		{
			transform.position = onWorldPos;
			transform.localScale = Vector3.zero;
			transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f));

			endScale = UnityEngine.Random.Range(0.3f, 0.5f);

			StartCoroutine(HandleSplash(onWorldPos, splashColor));
		}

		IEnumerator HandleSplash(Vector3 onWorldPos, Color splashColor)
		{
			float t = 0;
			while (t < 1)
			{
				transform.localScale = Vector3.one * UnityEngine.Mathf.Lerp(startScale, endScale, t);
				splashColor.a = UnityEngine.Mathf.Lerp(startAlpha, midAlpha, t);
				spriteRenderer.color = splashColor;
				yield return null;
				// At 5 per second, the growth takes 0.2 s; the later fade, at 0.5 per second,
				// takes 2 s. t rises after each yield, so the first frame shows t = 0.
				t += Time.deltaTime * 5;
			}

			t = 0;
			while (t < 1)
			{
				splashColor.a = UnityEngine.Mathf.Lerp(midAlpha, endAlpha, t);
				spriteRenderer.color = splashColor;
				yield return null;
				t += Time.deltaTime * 0.5f;
			}
		}
	}
}
