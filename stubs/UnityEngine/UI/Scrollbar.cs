// Stand-in for the engine's UI scrolling: Scrollbar and ScrollRect hold their positions, nothing scrolls.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }
}
