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

        // A point of a sphere of radius 1 about the origin, evenly spread.
        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                double angle = Range(0f, 2f * Mathf.PI);
                float r = (float)System.Math.Sqrt(1f - z * z);
                return new Vector3(r * (float)System.Math.Cos(angle), r * (float)System.Math.Sin(angle), z);
            }
        }

        // A point inside a sphere of radius 1 about the origin: a point of the sphere, drawn in by
        // the cube root of an even draw so that the volume is evenly filled.
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 direction = onUnitSphere;
                return direction * (float)System.Math.Cbrt(value);
            }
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
