// Stand-in for the Unity engine (see README): a material with its main texture.
namespace UnityEngine {
	public class Material : Object {
		public Texture mainTexture;

		public Material () {
		}

		public Material (Material source) {
			mainTexture = source.mainTexture;
			name = source.name;
		}
	}
}
