// Stand-in for the engine's AnimationCurve: keys joined by straight lines, flat beyond the ends.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only time and value here; Unity's Keyframe also carries in and out tangents that shape the
    /// curve between keys.
    /// </summary>
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] _keys = new Keyframe[0];

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return _keys; }
            set { _keys = value ?? new Keyframe[0]; }
        }

        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            for (int i = 1; i < _keys.Length; i++)
            {
                if (time <= _keys[i].time)
                {
                    Keyframe a = _keys[i - 1];
                    Keyframe b = _keys[i];
                    return b.time > a.time ? Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time)) : b.value;
                }
            }
            return _keys[_keys.Length - 1].value;
        }
    }
}
