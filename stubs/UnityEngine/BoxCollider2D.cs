// Stand-in for the Unity engine (see README): a box collider, axis-aligned in world space.
namespace UnityEngine {
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		internal override Bounds WorldBounds () {
			Vector3 scale = transform.lossyScale;
			return new Bounds (transform.TransformPoint (offset), new Vector3 (Mathf.Abs (size.x * scale.x), Mathf.Abs (size.y * scale.y), 0));
		}
	}
}
