// Stand-in for the Unity engine (see README): text drawn in the world.
namespace UnityEngine {
	public class TextMesh : Component {
		public string text = "";
	}
}
