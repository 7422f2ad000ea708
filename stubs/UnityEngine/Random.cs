// Stand-in for UnityEngine's Random (Unity engine, not available here): random numbers from a
// fixed seed, so that runs repeat exactly.
namespace UnityEngine
{
	public static class Random
	{
		const int Seed = 12345;
		static System.Random rng = new System.Random(Seed);

		// A new run of the host starts the same stream again (EngineHost.Reset).
		internal static void Reset() => rng = new System.Random(Seed);

		// Integer range: max is excluded (min when max <= min).
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		// Float range: both ends included.
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}
}
