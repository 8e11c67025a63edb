// Stand-in for the engine's ScrollRect: the content's position in the view, reported once a frame after it moves.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        // The content position last reported, or taken after the listeners moved it.
        [NonSerialized]
        private Vector2 _reported;

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // The viewport, else the scroll rect's own rect.
        protected RectTransform viewRect
        {
            get { return viewport != null ? viewport : transform as RectTransform; }
        }

        /// <summary>
        /// Where the content stands in the view on each axis: 0 at its left or bottom end, 1 at its
        /// right or top end, as the engine reckons it from the content's and the view's bounds.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                horizontalNormalizedPosition = value.x;
                verticalNormalizedPosition = value.y;
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return Normalized(0); }
            set { SetNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return Normalized(1); }
            set { SetNormalized(value, 1); }
        }

        /// <summary>
        /// Lays out the content, then raises onValueChanged if the content moved since the last
        /// frame; moves made by the listeners are not reported.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (content == null)
            {
                return;
            }
            GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
            if (grid != null && grid.isActiveAndEnabled)
            {
                grid.Arrange();
            }
            if (content.anchoredPosition != _reported)
            {
                onValueChanged.Invoke(normalizedPosition);
            }
            _reported = content.anchoredPosition;
        }

        private float Normalized(int axis)
        {
            float contentMin, contentSize, viewMin, viewSize;
            if (!Measure(axis, out contentMin, out contentSize, out viewMin, out viewSize))
            {
                return 0f;
            }
            if (contentSize <= viewSize)
            {
                return viewMin > contentMin ? 1f : 0f;
            }
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        private void SetNormalized(float value, int axis)
        {
            float contentMin, contentSize, viewMin, viewSize;
            if (!Measure(axis, out contentMin, out contentSize, out viewMin, out viewSize))
            {
                return;
            }
            float delta = viewMin - value * (contentSize - viewSize) - contentMin;
            content.anchoredPosition += axis == 0 ? new Vector2(delta, 0f) : new Vector2(0f, delta);
        }

        // The lower end and the length of the content's and the view's rects along the axis, in the view's space.
        private bool Measure(int axis, out float contentMin, out float contentSize, out float viewMin, out float viewSize)
        {
            contentMin = contentSize = viewMin = viewSize = 0f;
            RectTransform view = viewRect;
            if (content == null || view == null)
            {
                return false;
            }
            Rect r = content.rect;
            Vector3 a = view.InverseTransformPoint(content.TransformPoint(new Vector3(r.x, r.y, 0f)));
            Vector3 b = view.InverseTransformPoint(content.TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f)));
            Rect v = view.rect;
            if (axis == 0)
            {
                contentMin = Mathf.Min(a.x, b.x);
                contentSize = Mathf.Abs(b.x - a.x);
                viewMin = v.x;
                viewSize = v.width;
            }
            else
            {
                contentMin = Mathf.Min(a.y, b.y);
                contentSize = Mathf.Abs(b.y - a.y);
                viewMin = v.y;
                viewSize = v.height;
            }
            return true;
        }
    }
}
