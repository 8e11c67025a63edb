using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    public class NetworkState : MonoBehaviour
    {
    }
}
