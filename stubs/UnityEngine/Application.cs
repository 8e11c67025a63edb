// Stand-in for the engine's Application.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        Catalan, Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian,
        Japanese, Korean, Portuguese, Russian, Spanish, Unknown
    }

    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        /// <summary>
        /// Fixed in this stub; Unity returns the version set in the player settings.
        /// </summary>
        public static string version
        {
            get { return "1.0"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static int targetFrameRate { get; set; } = -1;

        // Set once the game has asked to quit; the host reads it.
        public static bool quitRequested { get; private set; }

        // Read each time: tests point it at their own folder. It exists, as the engine's does.
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data")).FullName; }
        }

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Only logs here; Unity opens the link in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        internal static void Reset()
        {
            quitRequested = false;
            targetFrameRate = -1;
        }
    }
}
