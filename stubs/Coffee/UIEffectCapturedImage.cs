// Stands in for the UIEffect package's captured-image and gradient components.
namespace Coffee.UIExtensions
{
    public class UIEffectCapturedImage : UnityEngine.MonoBehaviour
    {
        // Nothing is drawn here, so there is no screen to capture.
        public void Capture()
        {
        }
    }

    public class UIGradient : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Color color1 { get; set; } = UnityEngine.Color.white;
        public UnityEngine.Color color2 { get; set; } = UnityEngine.Color.white;
        public UnityEngine.Color color3 { get; set; } = UnityEngine.Color.white;
        public UnityEngine.Color color4 { get; set; } = UnityEngine.Color.white;
    }
}
