using UnityEngine;

namespace Submarines
{
    public class GraphicsController : MonoBehaviour
    {
    }
}
