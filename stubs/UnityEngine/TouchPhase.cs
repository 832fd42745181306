// Stand-in for the Unity engine (see README): the phases of a touch.
namespace UnityEngine {
	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
