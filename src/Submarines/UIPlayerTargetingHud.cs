using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The frame drawn around the target on the screen.
    /// </summary>
    public class UIPlayerTargetingHud : MonoBehaviour
    {
        /// <summary>
        /// Half the frame's width and height, in parts of the view.
        /// </summary>
        [SerializeField]
        private float _rectHalfSize = 0.1f;

        /// <summary>
        /// The ship framed; null for none.
        /// </summary>
        public PlayerController CurrentTarget { get; set; }

        /// <summary>
        /// Whether the middle of the view, where the camera aims, lies in the frame around the
        /// target's hull; false without a target or a camera, or with the target behind.
        /// </summary>
        public bool IsLookingAtTargetRect()
        {
            var cameraControl = Utilities.GetCameraControl();
            if (!CurrentTarget || cameraControl == null)
            {
                return false;
            }
            var point = cameraControl.WorldToUnjitteredViewport(CurrentTarget.Ship.ShipHull.position);
            return point.z > 0f && Mathf.Abs(point.x - 0.5f) <= _rectHalfSize && Mathf.Abs(point.y - 0.5f) <= _rectHalfSize;
        }
    }
}
