// Stand-in for the Unity engine (see README): whether a message needs a receiver.
namespace UnityEngine {
	public enum SendMessageOptions {
		DontRequireReceiver
	}
}
