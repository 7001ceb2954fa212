/*
 * Popup for unlocking an episode. Cancel or Escape returns to the game state saved before it
 * opened.
 */
using UnityEngine;

namespace GameBase
{
	public class UnlockEpisodePopup : MonoBehaviour 
	{
		void Start () 
		{
		}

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
