// Stand-in for the engine's Rigidbody: its velocities as plain values, no physics moves it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }
}
