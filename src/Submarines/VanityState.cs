using UnityEngine;

namespace Submarines
{
    public class VanityState : MonoBehaviour
    {
    }
}
