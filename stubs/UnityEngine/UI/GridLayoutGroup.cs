// Stand-in for the engine's GridLayoutGroup: its active RectTransform children in cells, row by row from the upper left.
using System.Collections.Generic;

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

        // The engine lays out before drawing, after the frame's scripts.
        private void LateUpdate()
        {
            Arrange();
        }

        /// <summary>
        /// Sizes each child to the cell and places it: child i in column i % columns and row
        /// i / columns, cells cellSize apart plus spacing, inside the padding. Flexible fits as
        /// many columns as the rect's width holds.
        /// </summary>
        internal void Arrange()
        {
            var children = new List<RectTransform>();
            foreach (Transform child in transform)
            {
                if (child is RectTransform rect && child.gameObject.activeSelf)
                {
                    children.Add(rect);
                }
            }
            if (children.Count == 0)
            {
                return;
            }
            RectTransform own = transform as RectTransform;
            Rect area = own != null ? own.rect : new Rect(0f, -cellSize.y, cellSize.x, cellSize.y);
            int columns;
            if (constraint == Constraint.FixedColumnCount)
            {
                columns = Mathf.Max(1, constraintCount);
            }
            else if (constraint == Constraint.FixedRowCount)
            {
                columns = Mathf.Max(1, (children.Count + Mathf.Max(1, constraintCount) - 1) / Mathf.Max(1, constraintCount));
            }
            else
            {
                float width = area.width - padding.left - padding.right;
                columns = Mathf.Max(1, (int)((width + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
            }
            float left = area.x + padding.left;
            float top = area.y + area.height - padding.top;
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform child = children[i];
                float x = left + (i % columns) * (cellSize.x + spacing.x);
                float y = top - (i / columns) * (cellSize.y + spacing.y);
                child.sizeDelta = cellSize;
                child.anchoredPosition = new Vector2(x + cellSize.x * child.pivot.x, y - cellSize.y * (1f - child.pivot.y));
            }
        }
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
