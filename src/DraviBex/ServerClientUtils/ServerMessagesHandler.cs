/*
 * An empty MonoBehaviour that declares no fields, methods or Unity messages.
 */
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    public class ServerMessagesHandler : MonoBehaviour
    {
    }
}
