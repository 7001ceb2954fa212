/*
 * Shows one popup at a time. On each state change the current popup is destroyed, and if the state
 * name contains "Popup" a prefab named after the state is loaded from Resources/Popup and parented
 * here.
 */
using UnityEngine;

namespace GameBase
{
	public class PopupManager : MonoBehaviour {

		public static PopupManager instance;	

		private GameObject currentPopup;

		void Awake()
		{
			instance										= this;
			DontDestroyOnLoad (this.gameObject);
		}

		public void UpdatePopup()
		{
			DestroyCurrPopup ();

			string popupName								= GameManager.instance.CurrGameState.ToString();

			if (popupName.Contains ("Popup")) {
				currentPopup								= Instantiate (Resources.Load ("Popup/" + popupName) as GameObject);
			}	
						
			if(currentPopup)
			{
				currentPopup.transform.SetParent (transform);
			}
		}

		public void DestroyCurrPopup()
		{
			if (currentPopup) {
				Destroy(currentPopup);				
			}
		}
	}
}
