// Stand-in for the engine's UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Persistent calls are the ones a prefab wires (kept by copies); listeners added at run time are not copied.
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private List<UnityAction> _listeners = new List<UnityAction>();
        private List<PersistentCall> _persistent = new List<PersistentCall>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        // The sender is the object that raises the event; a method with one parameter gets the sender's own component of that type.
        internal void AddPersistent(Object target, string method, Object sender)
        {
            _persistent.Add(new PersistentCall { Target = target, Method = method, Sender = sender });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in _persistent.ToArray())
            {
                call.Invoke();
            }
            foreach (UnityAction listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }

    // A copy keeps the target where the target lies outside what was copied (a panel that instantiates its item prefab),
    // and the sender becomes the copy's own.
    [Serializable]
    internal class PersistentCall
    {
        public Object Target;
        public string Method;
        public Object Sender;

        internal void Invoke()
        {
            if (Target == null)
            {
                return;
            }
            MethodInfo m = Lifecycle.Find(Target.GetType(), Method) ?? Lifecycle.Find(Target.GetType(), Method, 1);
            if (m == null)
            {
                Debug.LogError("No method " + Method + " on " + Target.GetType().Name);
                return;
            }
            ParameterInfo[] parameters = m.GetParameters();
            Lifecycle.Run(Target, m, parameters.Length == 0 ? null : new[] { Argument(parameters[0].ParameterType) });
        }

        // The sender's object itself, or its component of that type, else the nearest one above it.
        private object Argument(Type type)
        {
            GameObject go = Sender as GameObject ?? (Sender as Component)?.gameObject;
            if (go == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(go))
            {
                return go;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            Debug.LogError("No " + type.Name + " on " + go.name + " for " + Method);
            return null;
        }
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized]
        private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
