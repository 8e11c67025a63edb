/*
 * Works out where a player is aiming. Update takes the ship camera's unjittered position and
 * forward and places the target point along that ray. Its distance comes from
 * CalculateDistanceToTarget: the locked target's hull, else a raycast hit on aimRaycastLayermask,
 * else 500 units. GetTargetPoint returns that point for human players and a random point for bots.
 * SetOwner must be called before anything else.
 */
using System;
using UnityEngine;

namespace Submarines
{
	[Serializable]
	public class PlayerTargetingController
	{
		private float _sonarTimer;

		private PlayerController _owner;

		[SerializeField] private LayerMask aimRaycastLayermask;

		private float _interpolatedFocalDistance;

		private Vector3 _targetPoint;

		private Vector3 _targetDirection;

		private const float DefaultFocalDistance = 500f;

		public void SetOwner(PlayerController playerController)
		{
			_owner = playerController;
			// Seeds the aim direction so AngleError has a value before the first Update.
			_targetDirection = _owner.transform.forward;
		}

		public Vector3 GetTargetPoint()
		{
			Vector3 targetPoint;
			if (_owner.IsBot())
			{
				// A bot gets a random point on a sphere of radius 500 around its ship.
				targetPoint = _owner.transform.position + UnityEngine.Random.onUnitSphere * DefaultFocalDistance;
			}
			else
			{
				targetPoint = _targetPoint;
			}
			return targetPoint;
		}

		public Vector3 GetDirection()
		{
			Vector3 result = Vector3.zero;
			// Disconnected players also get a random direction here, while GetTargetPoint still
			// returns their last computed point.
			if (_owner.IsBot() || _owner.DisconnectedPlayer)
			{
				result = UnityEngine.Random.onUnitSphere;
			}
			else
			{
				Vector3 direction = GetTargetPoint() - _owner.transform.position;
				result = direction.normalized;
			}
			return result;
		}

		/// <summary>
		/// Degrees between the last computed aim direction and the current camera forward; 0 when
		/// no camera is found.
		/// </summary>
		public float AngleError
		{
			get
			{
				Camera cam = Utilities.GetCamera();
				if (cam != null)
				{
					return Vector3.Angle(_targetDirection, cam.transform.forward);
				}
				return 0f;
			}
		}

		public void Update()
		{
			Camera main = Utilities.GetCamera();
			CameraControl shipCamera = Utilities.GetCameraControl();
			if (main != null)
			{
				// If either camera is missing, the target point and direction keep their previous
				// values.
				if (shipCamera != null)
				{
					_targetDirection = shipCamera.GetUnjitteredForward().normalized;
					_targetPoint = shipCamera.GetUnjitteredPosition() + _targetDirection * CalculateDistanceToTarget(shipCamera);
				}
			}
		}

		public float CalculateDistanceToTarget(CameraControl cameraControl)
		{
			Transform focusTransform = null;
			if (_owner.TargetableSearcher.HasTarget())
			{
				focusTransform = _owner.TargetableSearcher.CurrentTarget.Target.Player.Ship.ShipHull.transform;
			}
			Ray ray = new Ray(cameraControl.GetUnjitteredPosition(), cameraControl.GetUnjitteredForward());
			float result;
			if (focusTransform != null)
			{
				result = Vector3.Distance(focusTransform.position, cameraControl.GetUnjitteredPosition());
			}
			else
			{
				RaycastHit hitInfo;
				// The ray has no length limit, so any hit on the layer mask counts however far
				// away.
				if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, aimRaycastLayermask))
				{
					result = Vector3.Distance(hitInfo.point, cameraControl.GetUnjitteredPosition());
				}
				else
				{
					result = DefaultFocalDistance;
				}
			}
			return result;
		}

		public float CalculateFocalDistance(CameraControl cameraControl)
		{
			return Vector3.Distance(cameraControl.GetUnjitteredPosition(), _targetPoint);
		}

		/// <summary>
		/// Unlike the CameraControl overload, this one never raycasts and falls back straight to
		/// 500.
		/// </summary>
		public float CalculateDistanceToTarget(Camera camera)
		{
			Transform focusTransform = null;
			if (_owner.TargetableSearcher.HasTarget())
			{
				focusTransform = _owner.TargetableSearcher.CurrentTarget.Target.Player.Ship.ShipHull.transform;
			}
			if (focusTransform != null)
			{
				return Vector3.Distance(focusTransform.position, camera.transform.position);
			}
			return DefaultFocalDistance;
		}

		public Vector2 AimingDirectionToViewportPoint()
		{
			// Assigning to Vector2 drops the viewport depth.
			return Utilities.GetCamera().WorldToViewportPoint(_targetPoint);
		}

        private Vector3 CurrentDirectionToViewportPoint()
        {
            return Utilities.GetCameraControl().WorldToUnjitteredViewport(_targetPoint);
        }
	}
}
