using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The aiming circle: it narrows from the weapon's widest spread to its narrowest as the aim
    /// timer fills.
    /// </summary>
    public class UIDefaultWeaponAimingHud : MonoBehaviour
    {
        public float MinRadius { get; private set; }
        public float MaxRadius { get; private set; }
        public float AimingTimer { get; private set; }

        public float Radius
        {
            get { return Mathf.Lerp(MaxRadius, MinRadius, AimingTimer); }
        }

        public void SetAimingCircleMinMaxRadius(float minRadius, float maxRadius)
        {
            MinRadius = minRadius;
            MaxRadius = maxRadius;
        }

        public void SetAimingDuration(float aimingTimer)
        {
            AimingTimer = aimingTimer;
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }
    }
}
