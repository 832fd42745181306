// Stand-in for the Unity engine (see README): the base of 2D colliders.
namespace UnityEngine {
	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal virtual Bounds WorldBounds () {
			return new Bounds (transform.position, Vector3.zero);
		}
	}
}
