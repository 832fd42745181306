// Stand-in for the Unity engine (see README): a drawable image.
namespace UnityEngine {
	public class Sprite : Object {
	}
}
