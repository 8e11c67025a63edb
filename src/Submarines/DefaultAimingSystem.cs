/*
 * Drives the standard aiming timer, which runs from 0 to 1 and is shown on the ship HUD. Each
 * frame the timer grows at a curve-shaped rate and loses an amount taken from the ship's turning,
 * the aim angle error and the camera's turn. Setup must supply the ship, HUD, targeting, movement,
 * searcher and AimingHelper before Update runs. While the camera tracks a target, the AimingHelper
 * also receives the weapon's projectile speed and the searcher's current target.
 */
using UnityEngine;

namespace Submarines
{
    [System.Serializable]
    public class DefaultAimingSystem : WeaponAimingSystem
    {
        [SerializeField] AnimationCurve _timerToSpeedCurve;
        [SerializeField] float _timerToSpeedCurveCoeff = 2.0f;
        [SerializeField] float SpeedToTimerPenalty = 0.2f;
        [SerializeField] float AimToTimerPenalty = 0.06f;
        [SerializeField] float AimErrorPenalty = 1.0f;
        [SerializeField] float IgnoreErrorAngle = 3.0f;
        [SerializeField] float MaxErrorAngle = 10.0f;

        float _aimingTimer = 0.0f;
        short _aimingSubsystemId;
        ShipBase _ship;
        PlayerTargetingController _targetingController;
        PlayerMovement _movement;

        AimingHelper _aimingHelper;

        PlayerTargetableSearcher _targetableSearcher;

        public void Setup(ShipBase ship,
            UIPlayerShipHud shipHud,
            PlayerTargetingController targetingController,
            PlayerMovement movement,
            PlayerTargetableSearcher targetableSearcher,
            AimingHelper aimingHelper)
        {
            _ship = ship;
            _shipHud = shipHud;
            _targetingController = targetingController;
            _movement = movement;
            _targetableSearcher = targetableSearcher;
            _aimingHelper = aimingHelper;
        }

        public override void OnEnable()
        {
            if (_shipHud != null)
            {
                _shipHud.GetDefaultTargetingHud().gameObject.SetActive(true);
            }   
        }

        public override void OnDisable()
        {
            if (_shipHud != null)
            {
                _shipHud.GetDefaultTargetingHud().gameObject.SetActive(false);
            }
        }

        public override void Update()
        {
            var weapon = _ship.MainWeapon;
            // Refreshed every frame so the lead prediction follows whichever main weapon is
            // currently fitted.
            _aimingHelper.SetProjectileSpeed(weapon.GetProjectileSpeed());

            if (_shipHud != null)
            {
                // The growth rate is curve(timer) × coeff / AimingDuration. For example, a
                // duration of 2, a curve value of 0.5 and a coeff of 2 give 0.5 per second, or
                // about 0.0083 per frame at 60 fps with both scales at 1.
                float timerWeight = 1.0f / weapon.AimingDuration;
                timerWeight *= _timerToSpeedCurve.Evaluate(_aimingTimer) * _timerToSpeedCurveCoeff;

                _aimingTimer += timerWeight * Time.deltaTime * AimingSpeedScale * _ship.Stats.AimingSpeedScale;

                var aimingHud = _shipHud.GetDefaultAimingHud();
                aimingHud.SetAimingCircleMinMaxRadius(weapon.MinAimingRadius, weapon.MaxAimingRadius);
                aimingHud.SetActive(true);

                var cameraControl = CameraControl.Instance.GetComponent<CameraTargetingControl>();
                // Turning and aim error cost per second, like the growth; the camera's turn over the
                // frame costs per degree turned.
                float penaltyWeight = _movement.AngularSpeed * SpeedToTimerPenalty * Time.deltaTime +
                    GetNormalizedAimingAngle() * AimErrorPenalty * Time.deltaTime +
                    cameraControl.CameraAimingDeltaAngle * AimToTimerPenalty;

                // The sum is taken as an absolute value, so a negative camera delta still lowers
                // the timer.
                _aimingTimer -= Mathf.Abs(penaltyWeight);

                _aimingTimer = Mathf.Clamp01(_aimingTimer);
                aimingHud.SetAimingDuration(_aimingTimer);

                if (cameraControl.IsTrackingTarget)
                {
                    _aimingHelper.Update();

                    if (_targetableSearcher.HasTarget())
                    {
                        // The target is handed over after the helper's Update, so the helper draws
                        // against the target set on the previous frame.
                        _aimingHelper.SetTarget(_targetableSearcher.CurrentTarget.Vehicle.playerController);
                    }
                }
                _aimingHelper.SetActive(false);
            }
        }

        public override void OnWeaponChange()
        {
        }

        public override void OnTargetChange()
        {
        }

        public override Vector3 ProcessTargetPoint(Vector3 targetPoint)
        {
            return targetPoint;
        }

        public override float GetAimingTimer()
        {
            return _aimingTimer;
        }

        /// <summary>
        /// For example, an AngleError of 8 with the 3-degree ignore angle and a max of 10 gives
        /// (8−3)/10 = 0.5. Errors of 3 degrees or less give 0, and errors of 13 or more give 1.
        /// </summary>
        float GetNormalizedAimingAngle()
        {
            return Mathf.Clamp01(Mathf.Max(0.0f, _targetingController.AngleError - IgnoreErrorAngle) / MaxErrorAngle);
        }
    }
}
