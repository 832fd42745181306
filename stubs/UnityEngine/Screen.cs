// Stand-in for the Unity engine (see README): the screen's size in pixels.
namespace UnityEngine {
	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}
}
