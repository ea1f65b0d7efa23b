// Stand-in for UnityEngine.Random (not Unity): float Range includes max, int Range excludes it; backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        // 0 to 1, both ends included.
        public static float value { get { return rng.Next(16777217) / 16777216f; } }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // With max below min the result lies in (max, min], as in Unity.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive)
            {
                return rng.Next(minInclusive, maxExclusive);
            }
            if (maxExclusive < minInclusive)
            {
                return rng.Next(maxExclusive + 1, minInclusive + 1);
            }
            return minInclusive;
        }
    }
}
