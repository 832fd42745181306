// Stand-in for the Unity engine (see README): float math.
namespace UnityEngine {
	public static class Mathf {
		public const float PI = 3.14159274f;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin (float f) { return (float)System.Math.Sin (f); }
		public static float Cos (float f) { return (float)System.Math.Cos (f); }
		public static float Asin (float f) { return (float)System.Math.Asin (f); }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
		public static float Sqrt (float f) { return (float)System.Math.Sqrt (f); }
		public static float Abs (float f) { return System.Math.Abs (f); }
		public static int FloorToInt (float f) { return (int)System.Math.Floor (f); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	}
}
