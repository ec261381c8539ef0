// Stands in for UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        internal static System.Random rng = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        // The upper bound is included.
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }
}
