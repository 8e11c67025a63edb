// Stand-in for the engine's Bounds: an axis-aligned box.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        private Vector3 _center;
        private Vector3 _extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            _center = center;
            _extents = size * 0.5f;
        }

        public Vector3 center
        {
            get { return _center; }
        }

        public Vector3 extents
        {
            get { return _extents; }
        }

        public Vector3 size
        {
            get { return _extents * 2f; }
        }

        public Vector3 min
        {
            get { return _center - _extents; }
        }

        public Vector3 max
        {
            get { return _center + _extents; }
        }

        private void SetMinMax(Vector3 min, Vector3 max)
        {
            _extents = (max - min) * 0.5f;
            _center = min + _extents;
        }

        public void Encapsulate(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            SetMinMax(new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z)),
                new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z)));
        }
    }
}
