// Stand-in for the engine's Behaviour.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; }
        }
    }
}
