/*
 * One weapon slot in the weapon menu. The slot's GameObject name gives the weapon index, which
 * picks the image and lock tint from WeaponsManager. A click passes that index to
 * WeaponSelectMenu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameBase
{
    public class WeaponHandler : MonoBehaviour
    {
        private int weaponIndex;
        public Sprite bgUP;
        public Sprite bgP;
        public Image bg;
        public Image img;
        /// <summary>
        /// Black at 45% alpha. Locked weapons get this tint and unlocked ones get white.
        /// </summary>
        private Color grayScale = new Color(0, 0, 0, 0.45f);

        void Start()
        {
            // The object must be named with a plain integer that matches the weapon's position in
            // allWeapons. Any other name makes int.Parse throw.
            weaponIndex = int.Parse(gameObject.name);
            GetComponentInChildren<Button>().onClick.AddListener(OnClick);
            img.sprite = WeaponsManager.instance.allWeapons[weaponIndex].weaponImg;
            UpdateStatus();
        }

        public void UpdateStatus()
        {
            img.color = WeaponsManager.instance.IsWeaponUnlocked(weaponIndex) ? Color.white : grayScale;
        }

        public void UpdateActiveStatus(bool isActive)
        {
            // Shows bgP for the active slot and bgUP otherwise. The caller decides which slot is
            // active.
            bg.sprite = isActive ? bgP : bgUP;
        }

        public void OnClick()
        {
            Debug.Log("Clicked: " + weaponIndex);
            WeaponSelectMenu.instance.SelectKnife(weaponIndex);
        }
    }
}
