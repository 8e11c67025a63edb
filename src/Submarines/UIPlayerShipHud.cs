using UnityEngine;

namespace Submarines
{
    public class UIPlayerShipHud : MonoBehaviour
    {
        [SerializeField]
        private UIPlayerTargetingHud _defaultTargetingHud;
        [SerializeField]
        private UIDefaultWeaponAimingHud _defaultAimingHud;
        [SerializeField]
        private UIPlayerTargetingHud _guidedWeaponTargetingHud;
        [SerializeField]
        private UIGuidedWeaponAimingHud _guidedWeaponAimingHud;

        /// <summary>
        /// The long-range weapon has locked on the target.
        /// </summary>
        public bool TargetLocked;
        /// <summary>
        /// The long-range weapon is locking on, not yet locked.
        /// </summary>
        public bool LockingTarget;

        public UIPlayerTargetingHud GetDefaultTargetingHud()
        {
            return _defaultTargetingHud;
        }

        public UIDefaultWeaponAimingHud GetDefaultAimingHud()
        {
            return _defaultAimingHud;
        }

        public UIPlayerTargetingHud GetGuidedWeaponTargetingHud()
        {
            return _guidedWeaponTargetingHud;
        }

        public UIGuidedWeaponAimingHud GetGuidedWeaponAimingHud()
        {
            return _guidedWeaponAimingHud;
        }

        /// <summary>
        /// The icon is the HUD's child named after the status.
        /// </summary>
        public void SetStatusIconActive(PlayerStatusController.StatusType statusType, bool isActive)
        {
            var icon = transform.Find(statusType.ToString());
            if (icon != null)
            {
                icon.gameObject.SetActive(isActive);
            }
        }
    }
}
