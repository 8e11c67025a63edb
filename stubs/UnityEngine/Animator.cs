// Stand-in for the engine's Animator: parameters are only stored, and every state has played to its end.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime
        {
            get { return 1f; }
        }

        public float length
        {
            get { return 0f; }
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }
}
