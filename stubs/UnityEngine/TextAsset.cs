// Stand-in for the Unity engine (see README): a text file loaded from Resources.
namespace UnityEngine {
	public class TextAsset : Object {
		public readonly string text;

		public TextAsset (string text) {
			this.text = text;
		}
	}
}
