// Stand-in for the engine's GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        // A template is a prefab or a copy being built: it runs no lifecycle and no scene sees it.
        internal bool _template;
        internal string _scene;
        private Transform _transform;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _template = Engine.Dormant > 0;
            _transform = new Transform();
            Attach(_transform);
            if (!_template)
            {
                _scene = SceneManager.GetActiveScene().name;
                Engine.Register(this);
            }
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public Scene scene
        {
            get { return new Scene(_transform.root.gameObject._scene); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Engine.Refresh(this);
        }

        internal IEnumerable<Component> Components()
        {
            return _components.ToArray();
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            if (c is Transform t)
            {
                _transform = t;
                _components.Insert(0, t);
            }
            else
            {
                _components.Add(c);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type.IsAbstract)
            {
                Debug.LogError("Cannot add a component of abstract type " + type.Name);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return ReplaceTransform(type);
            }
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type need in r.Types)
                {
                    if (need != null && GetComponent(need) == null)
                    {
                        AddComponent(need);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Refresh(c);
            return c;
        }

        private Component ReplaceTransform(Type type)
        {
            if (type.IsInstanceOfType(_transform))
            {
                return _transform;
            }
            var t = (Transform)Activator.CreateInstance(type, true);
            _transform.MoveTo(t);
            _components.Remove(_transform);
            Attach(t);
            return t;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        }

        public T[] GetComponents<T>()
        {
            return _components.Where(c => c is T && !c._destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go._transform)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // Without a receiver nothing is logged here, unlike Unity, whose SendMessage requires
            // a receiver by default and logs an error when no component takes the message.
            Send(methodName, value);
        }

        // Without a receiver the engine logs an error, unless none is required.
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (!Send(methodName, null) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        private bool Send(string methodName, object value)
        {
            bool received = false;
            // Every component is asked whether or not the object is active; Unity sends no
            // messages to inactive objects.
            foreach (Component c in Components())
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m != null)
                {
                    received = true;
                    Lifecycle.Run(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            // The name is compared whole, so a path of parent and child names joined by a slash
            // finds nothing here, unlike Unity, which follows it down the hierarchy.
            return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no live object carries gives null here, defined or not, while Unity
            // throws for a tag that is not defined.
            return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }
}
