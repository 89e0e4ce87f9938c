// Stand-in for UnityEngine.Random: a seedable generator (seed 0 at start and after EngineLoop.Reset, so runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Generator = new System.Random(0);

        public static void InitState(int seed) => s_Generator = new System.Random(seed);
        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => (float)(s_Generator.Next(0, 16777217) / 16777216.0);
        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
        /// <summary>An int in [min, max); min when the range is empty.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            minInclusive < maxExclusive ? s_Generator.Next(minInclusive, maxExclusive) : minInclusive > maxExclusive ? maxExclusive + 1 + s_Generator.Next(minInclusive - maxExclusive) : minInclusive;
        /// <summary>A point inside the circle of radius 1, uniform over its area.</summary>
        public static Vector2 insideUnitCircle { get { double angle = s_Generator.NextDouble() * 2 * System.Math.PI, radius = System.Math.Sqrt(s_Generator.NextDouble()); return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle))); } }
    }
}
