using UnityEngine;

namespace Submarines
{
    public class GraphicsController : MonoBehaviour
    {
        // The screen's size before any change of resolution.
        public static int OriginalScreenWidth => Screen.width;
        public static int OriginalScreenHeight => Screen.height;
    }
}
