// Stand-in for the Unity engine (see README): a 2D body moved by gravity and forces each fixed step.
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;

		public void AddForce (Vector2 force) {
			velocity = velocity + force / mass * Time.fixedDeltaTime;
		}
	}
}
