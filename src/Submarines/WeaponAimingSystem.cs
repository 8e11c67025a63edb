/*
 * Defines the base for swappable aiming modes, which each keep their own 0–1 timer. It is not a
 * MonoBehaviour, so the owner must call OnEnable, OnDisable and Update itself. _shipHud is
 * assigned by each subclass's Setup and may be null.
 */
using UnityEngine;

namespace Submarines
{
    public abstract class WeaponAimingSystem
    {
        public float AimingSpeedScale = 1.0f;

        protected UIPlayerShipHud _shipHud;

        public abstract void OnEnable();
        public abstract void OnDisable();
        public abstract void Update();
        public abstract void OnWeaponChange();
        public abstract void OnTargetChange();
        public abstract Vector3 ProcessTargetPoint(Vector3 targetPoint);
        public abstract float GetAimingTimer();
    }
}
