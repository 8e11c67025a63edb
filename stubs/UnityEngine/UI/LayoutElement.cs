// Stand-in for the engine's LayoutElement: the sizes an element asks its layout for; no layout reads them here.
namespace UnityEngine.UI
{
    public class LayoutElement : EventSystems.UIBehaviour
    {
        public float preferredHeight { get; set; } = -1f;
    }
}
