// Stand-in for the engine's Debug log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always false here, unlike the editor and development builds.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        // Lines are drawn in the editor only.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f)
        {
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }
}
