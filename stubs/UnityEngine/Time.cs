// Stand-in for the engine's Time.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame lasts exactly this long, scaled by timeScale, whatever real time passes.
        /// Unity measures each frame's real duration.
        /// </summary>
        internal const float Step = 1f / 30f;
        private static double _time;
        private static double _unscaledTime;

        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float deltaTime { get; private set; } = Step;
        public static float unscaledDeltaTime { get; private set; } = Step;

        internal const double FixedStep = 0.02;

        public static float fixedDeltaTime
        {
            get { return (float)FixedStep; }
        }

        // The time of the last fixed step, at or before the frame's time.
        public static float fixedTime
        {
            get { return (float)(System.Math.Floor(_time / FixedStep + 1e-4) * FixedStep); }
        }

        public static float time
        {
            get { return (float)_time; }
        }

        public static float unscaledTime
        {
            get { return (float)_unscaledTime; }
        }

        public static float realtimeSinceStartup
        {
            // This advances only with the simulated frames, not with wall-clock time as in Unity.
            get { return (float)_unscaledTime; }
        }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = Step * timeScale;
            _time += (double)Step * timeScale;
            _unscaledTime += Step;
        }

        internal static void Reset()
        {
            _time = 0;
            _unscaledTime = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = Step;
        }
    }
}
