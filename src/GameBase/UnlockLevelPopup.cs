using UnityEngine;

namespace GameBase
{
	/// <summary>
	/// Offers the next level for a rewarded video; AdsManager.RewardUser unlocks it.
	/// </summary>
	public class UnlockLevelPopup : MonoBehaviour 
	{
		public void OnPressUnlock () 
		{
			AdsManager.instance.ShowRewardedVideo();
		}

		/// <summary>
		/// Returns to the state saved before this popup.
		/// </summary>
		public void OnPressCancel () 
		{
			GameManager.instance.ReturnToPreviousSavedState();
		}

		void Update () 
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnPressCancel();
			}
		}
	}
}
