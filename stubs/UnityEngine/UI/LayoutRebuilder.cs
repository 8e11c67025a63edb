// Stand-in for the engine's LayoutRebuilder: no layout is computed, so a rebuild changes nothing.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
