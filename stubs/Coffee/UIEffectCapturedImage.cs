// Stands in for the UIEffect package's captured-image component.
namespace Coffee.UIExtensions
{
    public class UIEffectCapturedImage : UnityEngine.MonoBehaviour
    {
    }
}
