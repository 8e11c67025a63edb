/*
 * Draws aiming guides for a human player: a line along the current target's approximate heading
 * and a short crosswise marker at the predicted impact point. Initialize creates the line renderer
 * objects only when the owning player is neither a bot nor disconnected, and every other drawing
 * method checks that same condition before touching them. Call Initialize first, then
 * SetProjectileSpeed and SetTarget, so that Update and PredictHitPoint have a shooter, a target
 * and a speed to work from.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public class AimingHelper
    {
        PlayerController _playerController;
        PlayerController _target;

        LineRenderer _playerAimDirection;
        LineRenderer _enemyMovementDirection;
        LineRenderer _impactPoint;
        float _projectileSpeed;
        
        public void Initialize(PlayerController playerController)
        {
            _playerController = playerController;

            if (!_playerController.IsBot() && !_playerController.DisconnectedPlayer)
            {
                _playerAimDirection = new GameObject("_playerAimDirection").AddComponent<LineRenderer>();
                _enemyMovementDirection = new GameObject("_enemyMovementDirection").AddComponent<LineRenderer>();
                _impactPoint = new GameObject("_impactPoint").AddComponent<LineRenderer>();
            }
            // Starts the guides hidden. For bots and disconnected players this call does nothing,
            // because no renderers were created.
            SetActive(false);
        }

        public void SetTarget(PlayerController target)
        {
            _target = target;
        }

        public void SetActive(bool isActive)
        {
            if (!_playerController.IsBot() && !_playerController.DisconnectedPlayer)
            {
                _playerAimDirection.gameObject.SetActive(isActive);
                _enemyMovementDirection.gameObject.SetActive(isActive);
                _impactPoint.gameObject.SetActive(isActive);
            }
        }

        public void SetProjectileSpeed(float projectileSpeed)
        {
            _projectileSpeed = projectileSpeed;
        }

        public void Update()
        {
            if (!_playerController.IsBot() && !_playerController.DisconnectedPlayer)
            {
                // The guides show only for a target that exists, is noticed and is alive. The
                // lines are still recalculated below whenever any target is set.
                _enemyMovementDirection.gameObject.SetActive(_target != null && _target.IsNoticed && !_target.IsDead());
                _impactPoint.gameObject.SetActive(_target != null && _target.IsNoticed && !_target.IsDead());

                if (_target != null)
                {
                    Vector3 enemyMovementDirection = _target.Movement.GetApproximateVelocity().normalized;
                    DrawLine(_enemyMovementDirection, _target.transform.position, _target.transform.position + enemyMovementDirection * 100.0f);

                    Vector3 targetOrigin = _target.transform.position;
                    Vector3 targetHit = PredictHitPoint();

                    // The cross product of the target's heading and the line of sight is
                    // perpendicular to both, so the 10-unit marker lies across the firing line.
                    // For a stationary target the heading is zero, so the marker shrinks to a
                    // point.
                    var lineUpCross = Vector3.Cross(enemyMovementDirection, (targetOrigin - _playerController.transform.position).normalized).normalized;

                    DrawLine(_impactPoint, targetHit - lineUpCross * 5.0f, targetHit + lineUpCross * 5.0f);
                }
            }
        }

        /// <summary>
        /// Predicts the lead point with two passes of flight-time estimation and returns
        /// Vector3.zero when there is no target. For example, a shooter at the origin, a target at
        /// (0,0,100), a speed of 50 and a velocity of (10,0,0) give t=2 s; the moved target is
        /// about 101.98 away, so t≈2.04 and the hit point is (20.4,0,100).
        /// </summary>
        public Vector3 PredictHitPoint()
        {
            if (_target != null)
            {
                Vector3 targetOrigin = _target.transform.position;
                float playerTargetDistance = (targetOrigin - _playerController.transform.position).magnitude;
                float timeToLive = playerTargetDistance / _projectileSpeed;

                playerTargetDistance = (targetOrigin + timeToLive * _target.Movement.GetApproximateVelocity() - _playerController.transform.position).magnitude;

                timeToLive = playerTargetDistance / _projectileSpeed;
                return targetOrigin + timeToLive * _target.Movement.GetApproximateVelocity();
            }

            return Vector3.zero;
        }

        void DrawLine(LineRenderer renderer, Vector3 from, Vector3 to)
        {
            renderer.positionCount = 2;
            renderer.SetPosition(0, from);
            renderer.SetPosition(1, to);
        }
    }
}
