// Stands in for the UIEffect package's captured-image component.
namespace Coffee.UIExtensions
{
    public class UIEffectCapturedImage : UnityEngine.MonoBehaviour
    {
        // Nothing is drawn here, so there is no screen to capture.
        public void Capture()
        {
        }
    }
}
