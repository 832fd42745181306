// Stand-in for the Unity engine (see README): an orthographic camera.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in EngineHost.objects) {
					// The camera's enabled flag goes unchecked here; Unity's Camera.main returns
					// only an enabled camera.
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera> () != null) {
						return go.GetComponent<Camera> ();
					}
				}
				return null;
			}
		}

		float HalfWidth {
			get { return orthographicSize * Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 (((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}
}
