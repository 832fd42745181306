// Stand-in for the Unity engine (see README): scene loading and quitting.
namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name) {
			EngineHost.pendingLoad = name;
		}

		public static void Quit () {
			EngineHost.quitRequested = true;
		}
	}
}
