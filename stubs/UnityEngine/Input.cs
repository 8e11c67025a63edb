// Stand-in for the engine's Input: keys that the host or a test presses and touches that a test sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
        Return,
        Space,
        Mouse0
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly List<Touch> _touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        // The primary button is down while the key Mouse0 is pressed.
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _held.Contains(KeyCode.Mouse0);
        }

        // The touches a test set for the frame; without any, a finger (0) is down while the key Mouse0 is pressed.
        public static Touch[] touches
        {
            get
            {
                if (_touches.Count == 0 && _held.Contains(KeyCode.Mouse0))
                {
                    return new[] { new Touch { fingerId = 0, phase = TouchPhase.Began } };
                }
                return _touches.ToArray();
            }
        }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // Not in the engine: the touches of the next frame, released after it.
        public static void SetTouches(params Touch[] frameTouches)
        {
            _touches.Clear();
            _touches.AddRange(frameTouches);
        }

        // Not in the engine: holds the key down through the next frame.
        public static void Press(KeyCode key)
        {
            _held.Add(key);
        }

        internal static void Release()
        {
            _held.Clear();
            _touches.Clear();
        }
    }
}
