using UnityEngine;

namespace Submarines
{
    public class VictoryScreen : MonoBehaviour
    {
    }
}
