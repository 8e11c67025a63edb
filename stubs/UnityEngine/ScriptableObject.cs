// Stand-in for the engine's ScriptableObject.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
        }
    }
}
