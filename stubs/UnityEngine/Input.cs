// Stand-in for the engine's Input: keys that the host or a test presses.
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

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();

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

        // A finger is down while the key Mouse0 is pressed.
        public static int touchCount
        {
            get { return _held.Contains(KeyCode.Mouse0) ? 1 : 0; }
        }

        // Not in the engine: holds the key down through the next frame.
        public static void Press(KeyCode key)
        {
            _held.Add(key);
        }

        internal static void Release()
        {
            _held.Clear();
        }
    }
}
