// Stand-in for the Unity engine (see README): the keys the scripts read.
namespace UnityEngine {
	public enum KeyCode {
		Escape
	}
}
