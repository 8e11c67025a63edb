using System;
using UnityEngine;

public class CameraTargetingControl : MonoBehaviour
{
    /// <summary>
    /// Raised after the camera has taken its final pose for the frame.
    /// </summary>
    public static event Action OnCameraTargetingLateUpdate = delegate { };

    private void LateUpdate()
    {
        OnCameraTargetingLateUpdate();
    }
}
