// Stand-in for the engine's RectTransformUtility; without a camera (a canvas drawn over the screen) world positions are screen pixels.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return rect != null && rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
        }

        // The box around the corners of child's active rect transforms (its own and its descendants'), in root's space.
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
            bool first = true;
            foreach (RectTransform r in child.GetComponentsInChildren<RectTransform>())
            {
                Rect area = r.rect;
                foreach (Vector2 corner in new[] { area.position, new Vector2(area.x, area.y + area.height), area.position + area.size, new Vector2(area.x + area.width, area.y) })
                {
                    Vector3 point = root.InverseTransformPoint(r.TransformPoint(corner));
                    if (first)
                    {
                        bounds = new Bounds(point, Vector3.zero);
                        first = false;
                    }
                    bounds.Encapsulate(point);
                }
            }
            return bounds;
        }
    }
}
