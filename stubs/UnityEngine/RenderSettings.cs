// Stand-in for the engine's RenderSettings: fog values are only stored.
namespace UnityEngine
{
    public enum FogMode
    {
        Linear = 1,
        Exponential,
        ExponentialSquared
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static float fogDensity { get; set; }
    }
}
