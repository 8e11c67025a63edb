// Stand-in for the engine's GridLayoutGroup: the layout's settings only.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : EventSystems.UIBehaviour
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }

        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
        public RectOffset padding { get; set; } = new RectOffset();
    }
}

namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}
