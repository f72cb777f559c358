// Stand-in for Unity's UnityEngine.Random: the engine's shared random source, backed by System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)(rng.Next(0, 16777217) / 16777216.0);

        // max excluded; min when the range is empty; (max, min] when reversed.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive) return rng.Next(minInclusive, maxExclusive);
            if (maxExclusive < minInclusive) return maxExclusive + 1 + rng.Next(minInclusive - maxExclusive);
            return minInclusive;
        }

        [Obsolete("Use Random.Range instead")]
        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
