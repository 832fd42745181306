// Stand-in for the Unity engine (see README): a 3D body (velocity and forces only).
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce (Vector3 force) {
			velocity = velocity + force / mass * Time.fixedDeltaTime;
		}
	}
}
