/*
 * Runs a lock-on timer for long-range guided main weapons. The timer rises only while the player
 * looks at the target rectangle and drops to 0 the moment they look away. The timer drives the
 * HUD's locking and locked flags and a looping targeting sound. While the target is locked and in
 * range, the code also fires the auxiliary weapon on hardpoint 1 on its own. Weapon changes,
 * target changes and disabling all reset the lock and stop the sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    [System.Serializable]
    public class GuidedWeaponAimingSystem : WeaponAimingSystem
    {
        [SerializeField] AnimationCurve _timerToSpeedCurve;
        [SerializeField] float _timerToSpeedCurveCoeff = 2.0f;

        ShipBase _ship;
        float _aimingTimer = 0.0f;
        
        /// <summary>
        /// Records whether the loop sound was started, so it is not started again on every frame.
        /// </summary>
        bool _soundPlaying;

        /// <summary>
        /// A static field, so the auto-fire switch is shared by every instance.
        /// </summary>
        public static bool AuxAutoFireEnabled = true;

        public void Setup(ShipBase ship, UIPlayerShipHud shipHud)
        {
            _ship = ship;
            _shipHud = shipHud;
        }

        public override void OnEnable()
        {
            if (_shipHud != null)
            {
                _shipHud.GetGuidedWeaponTargetingHud().gameObject.SetActive(true);
            }
        }

        public override void OnDisable()
        {
            if (_shipHud != null)
            {
                _shipHud.GetGuidedWeaponTargetingHud().gameObject.SetActive(false);
                _shipHud.TargetLocked = false;
                _shipHud.LockingTarget = false;
            }
            DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("targeting_loop");
            _soundPlaying = false;
        }

        public override void Update()
        {
            if (_shipHud != null)
            {
                UIGuidedWeaponAimingHud guidedWeaponAimingHud = _shipHud.GetGuidedWeaponAimingHud();
                Weapon weapon = _ship.MainWeapon;
                UIPlayerTargetingHud targetingHud = _shipHud.GetGuidedWeaponTargetingHud();
                bool isLookingAtTargetRect = targetingHud.IsLookingAtTargetRect();
                
                if (weapon == null)
                {
                    return;
                }
                // Other weapon types leave the timer and flags unchanged, but the auxiliary
                // auto-fire check below still runs.
                if (weapon.Turret.SubsystemType == SubSystemType.LONGRANGEWEAPON)
                {
                    if (isLookingAtTargetRect)
                    {
                        guidedWeaponAimingHud.SetActive(true);
                        
                        if (!_soundPlaying)
                        {
                            // The sound starts only before a lock is complete, so holding a
                            // finished lock does not restart it.
                            if (_aimingTimer < 1)
                            {
                                DarkTonic.MasterAudio.MasterAudio.PlaySound("targeting_loop");
                                _soundPlaying = true;
                            }
                        }
                        
                        // Uses the same growth rate as the default system but applies no
                        // penalties. For example, a duration of 1, a curve value of 1 and a coeff
                        // of 2 complete the lock in about half a second.
                        float timerWeight = 1.0f / weapon.AimingDuration;
                        timerWeight *= _timerToSpeedCurve.Evaluate(_aimingTimer) * _timerToSpeedCurveCoeff;

                        _aimingTimer += timerWeight * Time.deltaTime * AimingSpeedScale * _ship.Stats.AimingSpeedScale;
                        _aimingTimer = Mathf.Clamp01(_aimingTimer);

                        if (weapon.UsesAlternativeAimingSystem)
                        {
                            guidedWeaponAimingHud.SetAnimation(true, timerWeight);
                        }
                        // The clamp makes exactly 1 reachable, so the target counts as locked only
                        // at the top, and as locking only strictly between 0 and 1.
                        _shipHud.TargetLocked = _aimingTimer == 1;
                        _shipHud.LockingTarget = _aimingTimer > 0 && _aimingTimer < 1;

                        // This block needs the sound flag to be set, so the tutorial event and the
                        // sound stop happen once per lock.
                        if (_aimingTimer == 1 && _soundPlaying)
                        {
                            if (_ship.playerController.IsGlobalPlayer())
                            {
                                TutorialDesigner.EventManager.TriggerEvent("TargetLocked"); 
                            }
                            DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("targeting_loop");
                            _soundPlaying = false;
                        }
                    }
                    else
                    {
                        guidedWeaponAimingHud.SetActive(false);
                        _aimingTimer = 0.0f;
                        _shipHud.TargetLocked = false;
                        _shipHud.LockingTarget = false;
                        guidedWeaponAimingHud.SetAnimation(false, 1);

                        DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("targeting_loop");
                        _soundPlaying = false;
                    }
                }
                
                var missiles = _ship.playerController.HardpointSystem.GetHardpointById(1).GetCurrentSubsystem();
                var missilesTurret = missiles as ShipTurret;

                // The aux check runs every frame while its conditions hold, so it fires again
                // whenever the missiles become ready. It calls BeginAiming(1) and then
                // StopAiming(true) in the same frame.
                if (AuxAutoFireEnabled && _ship.playerController.AuxWeaponEnabled && missiles.IsReadyToUse()
                    && targetingHud.CurrentTarget && _ship.TargetInFireRange(targetingHud.CurrentTarget.Ship, missilesTurret.WeaponRef.FireRange)
                    && _shipHud.TargetLocked)
                {
                    _ship.playerController.BeginAiming(1);
                    _ship.playerController.StopAiming(true);
                }
            }     
        }

        public override void OnWeaponChange()
        {
            UIGuidedWeaponAimingHud guidedWeaponAimingHud = _shipHud.GetGuidedWeaponAimingHud();
            _aimingTimer = 0.0f;
            _shipHud.TargetLocked = false;
            _shipHud.LockingTarget = false;
            guidedWeaponAimingHud.SetAnimation(false, 1);

            DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("targeting_loop");
            _soundPlaying = false;
        }

        /// <summary>
        /// Unlike a weapon change, this leaves the HUD flags set; the next Update recomputes them
        /// while the player keeps looking at the rect.
        /// </summary>
        public override void OnTargetChange()
        {
            UIGuidedWeaponAimingHud guidedWeaponAimingHud = _shipHud.GetGuidedWeaponAimingHud();
            _aimingTimer = 0.0f;
            guidedWeaponAimingHud.SetAnimation(false, 1);

            DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("targeting_loop");
            _soundPlaying = false;
        }

        public override float GetAimingTimer()
        {
            return _aimingTimer;
        }

        public override Vector3 ProcessTargetPoint(Vector3 targetPoint)
        {
            return targetPoint;
        }

        /// <summary>
        /// Returns the point on the target line closest to the source line, using tb = (a·e −
        /// b·d)/(a·c − b²). For example, a source at the origin pointing along +z and a target at
        /// (-3,0,5) pointing along +x give tb = 3 and the point (0,0,5). Parallel directions make
        /// the denominator zero.
        /// </summary>
        static Vector3 GetClosestPointToRay(Vector3 sourceOrigin, Vector3 sourceDirection, Vector3 targetOrigin, Vector3 targetDirection)
        {
            var w0 = targetOrigin - sourceOrigin;
            var directionsDot = Vector3.Dot(sourceDirection, targetDirection);
            var sourceOffsetDot = Vector3.Dot(sourceDirection, w0);
            var targetOffsetDot = Vector3.Dot(targetDirection, w0);
            var sourceLengthSq = Vector3.Dot(sourceDirection, sourceDirection);
            var targetLengthSq = Vector3.Dot(targetDirection, targetDirection);

            var tb = directionsDot * sourceOffsetDot - targetOffsetDot * sourceLengthSq;
            tb /= (sourceLengthSq * targetLengthSq - directionsDot * directionsDot);

            return targetOrigin + targetDirection * tb;
        }
    }
}
