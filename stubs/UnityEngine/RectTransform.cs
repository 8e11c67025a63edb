// Stand-in for the engine's RectTransform.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        // The anchors are taken as one point at the parent's pivot: the anchored position is the local position.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        // The lower left corner relative to the anchors.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Scale(offset, Vector2.one - pivot);
            }
        }

        // The upper right corner relative to the anchors.
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Scale(offset, pivot);
            }
        }

        // The size is the size delta: anchors are taken as one point.
        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        private static Vector2 Scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }
    }
}
