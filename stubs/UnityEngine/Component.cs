// Stand-in for the engine's Component.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject?.transform; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }


        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            _gameObject.SendMessage(methodName, value);
        }
    }
}
