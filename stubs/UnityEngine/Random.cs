// Stand-in for the engine's Random: a seeded generator, seeded again by EngineLoop.Reset so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random(0);

        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        internal static void Reset()
        {
            _random = new System.Random(0);
        }
    }
}
