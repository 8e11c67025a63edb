// Stand-in for the engine's Scrollbar: the handle's size and position, each from 0 to 1.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float _value;
        private float _size = 0.2f;

        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp01(value); }
        }

        public float size
        {
            get { return _size; }
            set { _size = Mathf.Clamp01(value); }
        }
    }
}
