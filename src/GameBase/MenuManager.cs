/*
 * Steps through an ordered list of menu GameStates set in the Inspector and spawns the prefab for
 * whichever menu state is current. currentMenuIndex is the position in allOrderedMenus, -1 before
 * any menu is chosen. Each move calls GameManager.ChangeGameState, which calls back into
 * UpdateDisplayMenu.
 */
using UnityEngine;

namespace GameBase{
public class MenuManager : MonoBehaviour {

		public static MenuManager instance;	
		[SerializeField] private GameState[] allOrderedMenus;

		private GameObject currentMenuObj;
		private int currentMenuIndex							= -1;

		void Awake()
		{
			instance											= this;
			DontDestroyOnLoad (this.gameObject);
		}

		// Use this for initialization
		void Start () {
			currentMenuIndex									= -1;
		}

		//main function to move the game to a menu or state
		//returns false if no correspondence is found
		public bool SwitchToOrderedMenu(GameState newMenuState)
		{
			for (int i = 0; i < allOrderedMenus.Length; i++) 
			{
				if(allOrderedMenus[i] == newMenuState)
				{
					currentMenuIndex							= i;
					GameManager.instance.ChangeGameState(allOrderedMenus[currentMenuIndex]);
					return true;
				}
			}

			return false;
		}

		public void SwitchNextMenu()
		{
			currentMenuIndex++;
			// Clamped, so moving past the last menu re-enters it.
			currentMenuIndex									= Mathf.Min(currentMenuIndex, allOrderedMenus.Length - 1);
			GameManager.instance.ChangeGameState(allOrderedMenus[currentMenuIndex]);
		}

		public void SwitchPrevMenu()
		{
			currentMenuIndex--;

			// Backing out of the first menu requests quitting; the index is then clamped to 0 and
			// that menu is entered again.
			if (currentMenuIndex < 0) 
			{
				Application.Quit();
			}

			currentMenuIndex									= Mathf.Max(currentMenuIndex, 0);
			GameManager.instance.ChangeGameState(allOrderedMenus[currentMenuIndex]);
		}

		public void UpdateDisplayMenu()
		{
			string menuName										= GameManager.instance.CurrGameState.ToString();

			// States containing "Menu" load Resources/Menus/<state name>. GamePlay removes the
			// menu, and any other state, such as a popup, keeps the current menu beneath it.
			if (menuName.Contains ("Menu")) {
				DestroyCurrMenu ();
				currentMenuObj									= Instantiate (Resources.Load ("Menus/" + menuName) as GameObject);
			}
			else if(GameManager.instance.CurrGameState == GameState.GamePlay)
			{
				DestroyCurrMenu ();
			}

			if (currentMenuObj) {
				currentMenuObj.transform.SetParent (transform);
			}
		}

		public void DestroyCurrMenu()
		{
			if (currentMenuObj) {
				Destroy (currentMenuObj);	
			}
		}

		void Update () {
		
			if (Input.GetKeyDown (KeyCode.Escape)) {
			
				// Escape backs out only from menus between the first and the last, and only while
				// that menu is itself the game state, so not while a popup covers it.
				if (currentMenuIndex > 0 && currentMenuIndex < allOrderedMenus.Length - 1) {
				
					if (GameManager.instance.CurrGameState == allOrderedMenus [currentMenuIndex]) {
					
						SwitchPrevMenu ();
					}
				}
			}
		}
	}
}
