// Stand-in for the engine's MonoBehaviour.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _on;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || _gameObject._template)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Coroutine.Start(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Lifecycle.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            if (c != null)
            {
                c._method = methodName;
            }
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutine.Stop(this, x => x == routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutine.Stop(this, x => x._root == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, x => x._method == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(this, x => true);
        }

        // Calls the method after the delay, on the frame loop, unless the object is gone by then.
        public void Invoke(string methodName, float time)
        {
            Engine.AtTime(Time.time + time, () =>
            {
                if (this != null && Lifecycle.Find(GetType(), methodName) is MethodInfo m)
                {
                    Lifecycle.Run(this, m, null);
                }
            });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
