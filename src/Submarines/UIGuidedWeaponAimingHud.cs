/*
 * Stores whether the lock-on marker animates and at what speed, which SetAnimation sets together,
 * and shows or hides its object.
 */
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The lock-on marker and its closing animation.
    /// </summary>
    public class UIGuidedWeaponAimingHud : MonoBehaviour
    {
        public bool IsAnimating { get; private set; }
        /// <summary>
        /// Starts at 1, so a speed read before any SetAnimation call is 1, not 0.
        /// </summary>
        public float AnimationSpeed { get; private set; } = 1f;

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void SetAnimation(bool isAnimating, float speed)
        {
            IsAnimating = isAnimating;
            AnimationSpeed = speed;
        }
    }
}
