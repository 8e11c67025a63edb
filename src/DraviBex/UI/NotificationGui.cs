/*
 * Queues pop-ups by component type and keeps at most one active. Show loads a Resources prefab
 * named after the type, parents it to the Gui canvas, and queues it while inactive before trying
 * to show it. A single _activeScreen is shared across all types. Close destroys that pop-up and
 * then shows the next one of the closed component's type. Because ShowNext looks at one queue
 * only, pop-ups waiting under other types stay hidden until a Show or Close of their own type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityDI;
using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>
    /// Shows pop-ups one at a time: each is made at once, inactive, and waits in its type's queue.
    /// </summary>
    public class NotificationGui : MonoBehaviour
    {
        [Dependency]
        protected Gui _gui;

        protected readonly Dictionary<Type, Queue<GameObject>> _dict = new Dictionary<Type, Queue<GameObject>>();

        protected GameObject _activeScreen;

        protected virtual void Awake()
        {
        }

        public T Show<T>() where T : MonoBehaviour
        {
            var screen = Instantiate(Resources.Load<GameObject>(typeof(T).Name), _gui.Canvas.transform);
            screen.name = typeof(T).Name;
            screen.SetActive(false);
            Queue<GameObject> queue;
            if (!_dict.TryGetValue(typeof(T), out queue))
            {
                queue = new Queue<GameObject>();
                _dict[typeof(T)] = queue;
            }
            queue.Enqueue(screen);
            ShowNext(typeof(T));
            // The returned component may belong to a pop-up that is still waiting, so callers can
            // set it up before it shows.
            return screen.GetComponent<T>();
        }

        /// <summary>
        /// The pop-ups of the type that wait, and the one showing.
        /// </summary>
        public IEnumerable<T> GetQueued<T>() where T : MonoBehaviour
        {
            Queue<GameObject> queue;
            // ToList copies the waiting pop-ups in queue order and the active one goes last. When
            // the active pop-up has another type, GetComponent returns null for it and the filter
            // drops it.
            var screens = _dict.TryGetValue(typeof(T), out queue) ? queue.ToList() : new List<GameObject>();
            if (_activeScreen != null)
            {
                screens.Add(_activeScreen);
            }
            return screens.Select(s => s.GetComponent<T>()).Where(c => c != null);
        }

        public void Close(Component screen)
        {
            Destroy(screen.gameObject);
            _activeScreen = null;
            // The next pop-up is looked up by the runtime type of the component passed in, which
            // matches the queue Show filed it under only when that is the same type T.
            ShowNext(screen.GetType());
        }

        protected virtual void ShowNext(Type screenClass)
        {
            Queue<GameObject> queue;
            // Nothing happens while another pop-up is active or while this type's queue is empty.
            if (_activeScreen == null && _dict.TryGetValue(screenClass, out queue) && queue.Count > 0)
            {
                _activeScreen = queue.Dequeue();
                _activeScreen.SetActive(true);
            }
        }
    }
}
