using UnityEngine;

namespace Submarines
{
    public class SubmarinesChatClient : MonoBehaviour
    {
    }
}
