// Stand-in for the engine's player loop: frames, object lifecycle and destruction.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Called by the host and by tests; the engine itself has no such class.
    public static class EngineLoop
    {
        // One frame: pending scene loads, the network's messages, Start for new behaviours, Update, due Invoke calls and timed destroys,
        // coroutines, LateUpdate, end-of-frame coroutines; keys pressed before it are released after it.
        public static void Step()
        {
            Engine.InFrame = true;
            try
            {
                Time.Advance();
                Engine.RunDeferred();
                PhotonNetwork.Service();
                Engine.RunStarts();
                // No FixedUpdate pass here; the engine runs its physics steps and FixedUpdate
                // before Update.
                Engine.Each("Update");
                Engine.RunTimed();
                Coroutine.Tick(false);
                Engine.Each("LateUpdate");
                Coroutine.Tick(true);
            }
            finally
            {
                Engine.InFrame = false;
                Input.Release();
            }
        }

        // Destroys every object and clears time, scenes, loaded assets and preferences.
        public static void Reset()
        {
            Engine.Reset();
        }

        public static void SetActiveScene(string name)
        {
            SceneManager.SetActive(name);
        }
    }

    internal static class Engine
    {
        private static readonly List<GameObject> _live = new List<GameObject>();
        private static readonly List<MonoBehaviour> _toStart = new List<MonoBehaviour>();
        private static readonly List<(float, System.Action)> _timed = new List<(float, System.Action)>();
        private static readonly HashSet<Object> _dying = new HashSet<Object>();
        private static readonly List<System.Action> _deferred = new List<System.Action>();

        internal static int Dormant;
        internal static bool InFrame;

        internal static void Register(GameObject go)
        {
            _live.Add(go);
        }

        internal static GameObject[] Live()
        {
            return _live.ToArray();
        }

        internal static void Refresh(GameObject go)
        {
            if (go._template || go._destroyed)
            {
                return;
            }
            foreach (Component c in go.Components())
            {
                Refresh(c);
            }
            foreach (Transform child in go.transform)
            {
                Refresh(child.gameObject);
            }
        }

        // Brings a behaviour's Awake, OnEnable and OnDisable in line with its object's state.
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb._destroyed || mb._gameObject._template)
            {
                return;
            }
            if (mb._gameObject.activeInHierarchy && !mb._awoken)
            {
                mb._awoken = true;
                Lifecycle.Call(mb, "Awake");
            }
            bool active = !mb._destroyed && mb._gameObject.activeInHierarchy;
            if (active && mb.enabled && !mb._on)
            {
                mb._on = true;
                Lifecycle.Call(mb, "OnEnable");
                if (!mb._started && !_toStart.Contains(mb))
                {
                    _toStart.Add(mb);
                }
            }
            else if (!(active && mb.enabled) && mb._on)
            {
                mb._on = false;
                Lifecycle.Call(mb, "OnDisable");
            }
            if (!active)
            {
                mb.StopAllCoroutines();
            }
        }

        internal static void AtNextFrame(System.Action action)
        {
            _deferred.Add(action);
        }

        internal static void RunDeferred()
        {
            System.Action[] due = _deferred.ToArray();
            _deferred.Clear();
            foreach (System.Action action in due)
            {
                action();
            }
        }

        internal static void RunStarts()
        {
            while (_toStart.Count > 0)
            {
                MonoBehaviour[] batch = _toStart.ToArray();
                _toStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb._started || mb._destroyed)
                    {
                        continue;
                    }
                    if (!mb.isActiveAndEnabled)
                    {
                        continue;
                    }
                    mb._started = true;
                    if (Lifecycle.Call(mb, "Start") is System.Collections.IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        internal static void Each(string message)
        {
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.Components())
                {
                    if (c is MonoBehaviour mb && mb._started && !mb._destroyed && mb.isActiveAndEnabled)
                    {
                        Lifecycle.Call(mb, message);
                    }
                }
            }
        }

        /// <summary>
        /// Takes effect at once; the engine's Destroy waits until the end of the current frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null || !_dying.Add(obj))
            {
                return;
            }
            try
            {
                if (obj is GameObject go)
                {
                    List<GameObject> tree = Tree(go);
                    List<MonoBehaviour> behaviours = tree.SelectMany(g => g._components).OfType<MonoBehaviour>().ToList();
                    foreach (MonoBehaviour mb in behaviours)
                    {
                        Quit(mb, false);
                    }
                    foreach (MonoBehaviour mb in behaviours)
                    {
                        Quit(mb, true);
                    }
                    go.transform.Detach();
                    foreach (GameObject g in tree)
                    {
                        g._destroyed = true;
                        g._components.ForEach(c => c._destroyed = true);
                        _live.Remove(g);
                    }
                }
                else if (obj is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                }
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb)
                    {
                        Quit(mb, false);
                        Quit(mb, true);
                    }
                    c._destroyed = true;
                    c._gameObject._components.Remove(c);
                }
                else
                {
                    if (obj is ScriptableObject)
                    {
                        Lifecycle.Call(obj, "OnDisable");
                        Lifecycle.Call(obj, "OnDestroy");
                    }
                    obj._destroyed = true;
                }
            }
            finally
            {
                _dying.Remove(obj);
            }
        }

        private static void Quit(MonoBehaviour mb, bool destroy)
        {
            mb.StopAllCoroutines();
            if (!destroy && mb._on)
            {
                mb._on = false;
                Lifecycle.Call(mb, "OnDisable");
            }
            if (destroy && mb._awoken && !mb._destroyed)
            {
                Lifecycle.Call(mb, "OnDestroy");
            }
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            var all = new List<GameObject> { go };
            for (int i = 0; i < all.Count; i++)
            {
                foreach (Transform child in all[i].transform)
                {
                    all.Add(child.gameObject);
                }
            }
            return all;
        }

        // A message with one argument to every active behaviour that has a method of that name.
        internal static void SendToAll(string message, object argument)
        {
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.Components())
                {
                    if (c is MonoBehaviour mb && !mb._destroyed && mb.isActiveAndEnabled && Lifecycle.Find(mb.GetType(), message, 1) is System.Reflection.MethodInfo m)
                    {
                        Lifecycle.Run(mb, m, new[] { argument });
                    }
                }
            }
        }

        internal static void AtTime(float time, System.Action action)
        {
            _timed.Add((time, action));
        }

        internal static void RunTimed()
        {
            foreach ((float, System.Action) due in _timed.Where(x => Time.time >= x.Item1).ToArray())
            {
                _timed.Remove(due);
                due.Item2();
            }
        }

        // Destroys the scene's root objects; keeps the ones marked to survive scene loads unless all is set.
        internal static void DestroyRoots(bool all)
        {
            foreach (GameObject go in Live())
            {
                if (go.transform.parent == null && (all || go._scene != SceneManager.KeptSceneName))
                {
                    Destroy(go);
                }
            }
        }

        internal static void Reset()
        {
            DestroyRoots(true);
            _live.Clear();
            _toStart.Clear();
            _timed.Clear();
            _deferred.Clear();
            Coroutine.Clear();
            Dormant = 0;
            InFrame = false;
            Time.Reset();
            Random.Reset();
            Input.Release();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Android.Permission.Reset();
            Application.Reset();
            PhotonNetwork.Reset();
            DarkTonic.MasterAudio.MasterAudio.Reset();
        }
    }
}
