// Stand-in for the Unity engine (see README): one finger on the screen.
namespace UnityEngine {
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
}
