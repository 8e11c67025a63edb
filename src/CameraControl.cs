using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public static CameraControl Instance { get; private set; }

    public Camera Camera
    {
        get { return GetComponent<Camera>(); }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// The camera's position without its shake; the stand-in's camera does not shake.
    /// </summary>
    public Vector3 GetUnjitteredPosition()
    {
        return transform.position;
    }

    public Vector3 GetUnjitteredForward()
    {
        return transform.forward;
    }

    /// <summary>
    /// The point in parts of the unshaken view, 0 to 1 across it, and its depth.
    /// </summary>
    public Vector3 WorldToUnjitteredViewport(Vector3 position)
    {
        return Camera.WorldToViewportPoint(position);
    }
}
