// Stand-in for the Unity engine (see README): a 2D ray.
namespace UnityEngine {
	public struct Ray2D {
		public Vector2 origin;
		public Vector2 direction;

		public Ray2D (Vector2 origin, Vector2 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector2 GetPoint (float distance) {
			return origin + direction * distance;
		}
	}
}
