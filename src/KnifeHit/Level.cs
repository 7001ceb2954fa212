using UnityEngine;

namespace KnifeHit
{
	/// <summary>
	/// An authored wave: rows of fruit, each a number of copies along one path.
	/// </summary>
	[System.Serializable]
	public class Level
	{
		public LevelFruit[] allFruits;
	}

	[System.Serializable]
	public class LevelFruit
	{
		public int noOfFruits = 1;
		public TargetType targetType;
		public AnimCurvePair animCurvePair;
		public float startTime;
		public float timeDiff;
		/// <summary>
		/// Height fraction, -1 for the bottom row to 1 for the top.
		/// </summary>
		public float floor;
		public bool doMove;
		public float horizonScale = 1;
	}

	[System.Serializable]
	public class AnimCurvePair
	{
		public AnimationCurve horizontal;
		public AnimationCurve vertical;
	}
}
