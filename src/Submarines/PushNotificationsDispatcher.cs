/*
 * Declares a component with no fields or methods of its own.
 */
using UnityEngine;

namespace Submarines
{
    public class PushNotificationsDispatcher : MonoBehaviour
    {
    }
}
