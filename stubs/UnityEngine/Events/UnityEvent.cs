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

        internal void AddPersistent(Object target, string method)
        {
            _persistent.Add(new PersistentCall { Target = target, Method = method });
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

    [Serializable]
    internal class PersistentCall
    {
        public Object Target;
        public string Method;

        internal void Invoke()
        {
            if (Target == null)
            {
                return;
            }
            MethodInfo m = Lifecycle.Find(Target.GetType(), Method);
            if (m == null)
            {
                Debug.LogError("No method " + Method + " on " + Target.GetType().Name);
                return;
            }
            Lifecycle.Run(Target, m, null);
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
