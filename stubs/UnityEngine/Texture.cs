// Stand-in for the Unity engine (see README): an image.
namespace UnityEngine {
	public class Texture : Object {
	}
}
