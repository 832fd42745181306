// Stand-in for the Unity engine (see README): draws a sprite.
namespace UnityEngine {
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}
}
