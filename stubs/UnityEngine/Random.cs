// Stand-in for the Unity engine (see README): random numbers, repeatable after InitState.
namespace UnityEngine {
	public static class Random {
		static System.Random generator = new System.Random ();

		public static void InitState (int seed) {
			generator = new System.Random (seed);
		}

		// The top value is excluded.
		public static int Range (int min, int max) {
			return max <= min ? min : generator.Next (min, max);
		}

		// Both ends are included.
		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble () * (max - min);
		}
	}
}
