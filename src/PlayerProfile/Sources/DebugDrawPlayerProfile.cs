/*
 * A MonoBehaviour with no members, so it adds no behaviour itself.
 */
using UnityEngine;

namespace PlayerProfile.Sources
{
    public class DebugDrawPlayerProfile : MonoBehaviour
    {
    }
}
