using UnityEngine;

namespace KnifeHit
{
	/// <summary>
	/// One fruit: the template a target clones, its falling pieces (the centred set, and the sets
	/// for a cut left or right of centre), its cut sound and its splash colour.
	/// </summary>
	[System.Serializable]
	public class FruitObj
	{
		public GameObject fruitObj;
		public float relativeScale = 1;
		public GameObject fallingObjs3D;
		public GameObject fallingObjs3D_Left;
		public GameObject fallingObjs3D_Right;
		public AudioClip cutAudio;
		public Color splashColor;
	}
}
