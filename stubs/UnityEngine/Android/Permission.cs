// Stand-in for the engine's Android runtime permissions: every permission is granted unless a test denies it.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";

        private static readonly HashSet<string> _denied = new HashSet<string>();

        public static bool HasUserAuthorizedPermission(string permission)
        {
            return !_denied.Contains(permission);
        }

        // The user's answer is whatever SetGranted last said; asking again changes nothing.
        public static void RequestUserPermission(string permission)
        {
        }

        // Not in the engine: lets a test deny or grant a permission.
        public static void SetGranted(string permission, bool granted)
        {
            if (granted)
            {
                _denied.Remove(permission);
            }
            else
            {
                _denied.Add(permission);
            }
        }

        internal static void Reset()
        {
            _denied.Clear();
        }
    }
}
