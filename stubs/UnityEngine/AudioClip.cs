// Stand-in for the Unity engine (see README): a sound, known by its name.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
