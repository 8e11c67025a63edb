// Stand-in for the engine's device facts: Screen and SystemInfo.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed sizes; the engine reports the real display.
        /// </summary>
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return "device-0001"; }
        }

        public static string operatingSystem
        {
            get { return "Android OS 9 / API-28"; }
        }

        public static int graphicsShaderLevel
        {
            get { return 50; }
        }
    }
}
