// Stand-in for the engine's Camera: a perspective projection onto the screen, nothing drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = 2f * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * p.z;
            float w = h * Screen.width / Screen.height;
            return new Vector3((0.5f + p.x / w) * Screen.width, (0.5f + p.y / h) * Screen.height, p.z);
        }

        // The screen point in parts of the screen, 0 to 1 across it.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }
}
