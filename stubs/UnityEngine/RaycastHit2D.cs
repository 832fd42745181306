// Stand-in for the Unity engine (see README): what a 2D ray hit.
namespace UnityEngine {
	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;

		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}
}
