// Stand-in for the engine's base Object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int _nextId;
        private int _id;
        private string _name;
        internal bool _destroyed;

        // Kept as set; nothing is shown or saved either way.
        public HideFlags hideFlags { get; set; }

        // A component shares its object's name.
        public string name
        {
            get { return this is Component c && c._gameObject != null ? c._gameObject.name : _name; }
            set
            {
                if (this is Component c && c._gameObject != null)
                {
                    c._gameObject.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        public int GetInstanceID()
        {
            // The ID is given on the first call, not when the object is made. IDs count up from 1
            // across all objects, so the number depends on the order of calls. Unity gives each
            // object its ID when it is created.
            return _id != 0 ? _id : _id = ++_nextId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && _destroyed);
        }

        public override int GetHashCode()
        {
            return GetInstanceID();
        }

        // Destroyed objects compare equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Cloner.Clone(original, null);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }


        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0f)
            {
                Engine.Destroy(obj);
            }
            else
            {
                Engine.AtTime(Time.time + t, () => Engine.Destroy(obj));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // A child object carries its whole root hierarchy over to the kept scene. Unity
                // accepts only a root object, or a component on one, and otherwise warns.
                go.transform.root.gameObject._scene = SceneManagement.SceneManager.KeptSceneName;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        private static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy && !includeInactive)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.Components())
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
