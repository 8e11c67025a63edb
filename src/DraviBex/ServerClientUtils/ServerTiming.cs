/*
 * A MonoBehaviour that declares no members, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    public class ServerTiming : MonoBehaviour
    {
    }
}
