// Stand-in for the Unity engine (see README): fixed frames of 0.02 s, one FixedUpdate each.
namespace UnityEngine {
	public static class Time {
		internal static int frameCount;

		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return frameCount * 0.02f; } }
	}
}
