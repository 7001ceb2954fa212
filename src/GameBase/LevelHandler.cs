/*
 * Drives one numbered button in a level-select grid. It reads its level number from the
 * GameObject's name and colors the button by whether that level is unlocked in the current episode
 * and whether it is the current level. Clicks go to LevelsMenu with a zero-based index. Start
 * caches the Image and Button before UpdateStatus runs, so UpdateStatus cannot be called before
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameBase
{
    public class LevelHandler : MonoBehaviour
    {
        private Image circleImage;
        private Button buttonScript;
        public Text levelNoText;

        private int levelIndex;

        void Start()
        {
            circleImage = GetComponent<Image>();
            buttonScript = GetComponent<Button>();
            UpdateStatus();
        }

        public void OnClick()
        {
            if (LevelsMenu.instance != null)
            {
                // Converts the one-based name to zero-based, so object "3" reports 2.
                LevelsMenu.instance.OnLevelClick(levelIndex - 1);
            }
        }

        public void UpdateStatus()
        {
            // The GameObject must be named with a plain integer such as "7", or int.Parse throws.
            levelIndex = int.Parse(gameObject.name);

            levelNoText.text = levelIndex.ToString();

            circleImage.color = Color.white;

            // levelUnlockArray is indexed by episode minus one; with episode 2 and an entry of 5,
            // levels 1 to 5 are unlocked.
            UpdateUnlockState(levelIndex <= UserPrefs.levelUnlockArray[UserPrefs.currentEpisode - 1]);

            // A current level past the unlocked count is reset to 1 before the selection check
            // reads it.
            if (UserPrefs.currentLevel > UserPrefs.levelUnlockArray[UserPrefs.currentEpisode - 1])
            {
                UserPrefs.currentLevel = 1;
            }

            // Runs after the unlock colors so that the dark selected color replaces them.
            UpdateSelectState(levelIndex == UserPrefs.currentLevel);

            // The label takes the final normal color, so a selected button's label turns dark too.
            levelNoText.color = buttonScript.colors.normalColor;
        }

        void UpdateUnlockState(bool isUnlocked)
        {
            var buttonColors = buttonScript.colors;
            if (isUnlocked)
            {
                // Episodes other than 1 to 3 keep the button's existing colors.
                switch (UserPrefs.currentEpisode)
                {
                    case 1:
                        buttonColors.normalColor = new Color32(12, 170, 255, 255);
                        buttonColors.highlightedColor = new Color32(12, 170, 255, 255);
                        break;
                    case 2:
                        buttonColors.normalColor = new Color32(130, 223, 0, 255);
                        buttonColors.highlightedColor = new Color32(130, 223, 0, 255);
                        break;
                    case 3:
                        buttonColors.normalColor = new Color32(255, 80, 121, 255);
                        buttonColors.highlightedColor = new Color32(255, 80, 121, 255);
                        break;
                }
            }
            else
            {
                buttonColors.normalColor = new Color32(186, 186, 186, 255);
                buttonColors.highlightedColor = new Color32(186, 186, 186, 255);
            }

            buttonColors.pressedColor = new Color32(0, 0, 51, 255);
            buttonScript.colors = buttonColors;
        }

        void UpdateSelectState(bool isSelected)
        {
            if (isSelected)
            {
                var buttonColors = buttonScript.colors;
                buttonColors.normalColor = new Color32(0, 0, 51, 255);
                buttonColors.highlightedColor = new Color32(0, 0, 51, 255);
                buttonScript.colors = buttonColors;
            }
        }
    }
}
