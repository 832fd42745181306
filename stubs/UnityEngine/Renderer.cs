// Stand-in for the Unity engine (see README): something drawn; size is the drawn size at scale 1.
namespace UnityEngine {
	public class Renderer : Component {
		public Material material = new Material ();
		public Vector2 size = new Vector2 (1, 1);

		public Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				return new Bounds (transform.position, new Vector3 (Mathf.Abs (size.x * scale.x), Mathf.Abs (size.y * scale.y), 0));
			}
		}
	}
}
