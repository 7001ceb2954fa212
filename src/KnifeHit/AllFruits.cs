/*
 * Holds the fruit definitions array and exposes the last-awakened instance through a static field.
 */
using KnifeHit;
using UnityEngine;

namespace KnifeHit
{
	public class AllFruits : MonoBehaviour
	{
		public static AllFruits instance;
		public FruitObj[] allFruits;
		// Use this for initialization
		void Awake()
		{
			instance = this;
		}
	}

}
