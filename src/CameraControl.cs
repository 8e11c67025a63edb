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
}
