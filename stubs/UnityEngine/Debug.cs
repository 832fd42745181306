// Stand-in for the Unity engine (see README): logs to standard error; nothing is drawn.
namespace UnityEngine {
	public static class Debug {
		public static void Log (object message) {
			System.Console.Error.WriteLine (message);
		}

		public static void LogError (object message) {
			System.Console.Error.WriteLine ("error: " + message);
		}

		public static void DrawLine (Vector3 start, Vector3 end) {
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}
}
