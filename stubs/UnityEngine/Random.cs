// Stand-in for UnityEngine's Random (Unity engine, not available here): random numbers from a
// fixed seed, so that runs repeat exactly.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(12345);

		// Integer range: max is excluded (min when max <= min).
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		// Float range: both ends included.
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}
}
