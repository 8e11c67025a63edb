/*
 * A MonoBehaviour with no members of its own, so it adds no behaviour.
 */
using UnityEngine;

namespace Submarines
{
    public class DebugShowQuests : MonoBehaviour
    {
    }
}
