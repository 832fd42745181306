// Stand-in for the Unity engine (see README): rays against box colliders, bodies and triggers.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics2D {
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity = new Vector2 (0, -9.81f);
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			List<RaycastHit2D> hits = Cast (origin, direction, distance, layerMask);
			return hits.Count > 0 ? hits [0] : new RaycastHit2D ();
		}

		public static RaycastHit2D[] RaycastAll (Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Cast (origin, direction, distance, layerMask).ToArray ();
		}

		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) {
			return Raycast (start, end - start, (end - start).magnitude, layerMask);
		}

		static List<Collider2D> ActiveColliders () {
			List<Collider2D> found = new List<Collider2D> ();
			foreach (GameObject go in EngineHost.objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is Collider2D col && col.enabled && !col.destroyed) {
							found.Add (col);
						}
					}
				}
			}
			return found;
		}

		// Slab test of the ray against each box; a ray that starts inside a box hits it at once.
		static List<RaycastHit2D> Cast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			List<RaycastHit2D> hits = new List<RaycastHit2D> ();
			Vector2 d = direction.normalized;
			if (d.magnitude == 0) {
				return hits;
			}
			foreach (Collider2D col in ActiveColliders ()) {
				if ((layerMask & (1 << col.gameObject.layer)) == 0) {
					continue;
				}
				Bounds b = col.WorldBounds ();
				float enter = 0, exit = distance;
				Vector2 normal = -d;
				bool miss = false;
				for (int axis = 0; axis < 2 && !miss; axis++) {
					float o = axis == 0 ? origin.x : origin.y;
					float dir = axis == 0 ? d.x : d.y;
					float min = axis == 0 ? b.min.x : b.min.y;
					float max = axis == 0 ? b.max.x : b.max.y;
					if (Mathf.Abs (dir) < 1e-6f) {
						miss = o < min || o > max;
						continue;
					}
					float t1 = (min - o) / dir, t2 = (max - o) / dir;
					if (t1 > t2) {
						float swap = t1;
						t1 = t2;
						t2 = swap;
					}
					if (t1 > enter) {
						enter = t1;
						normal = axis == 0 ? new Vector2 (dir > 0 ? -1 : 1, 0) : new Vector2 (0, dir > 0 ? -1 : 1);
					}
					exit = t2 < exit ? t2 : exit;
					miss = enter > exit;
				}
				if (!miss) {
					hits.Add (new RaycastHit2D { collider = col, point = origin + d * enter, normal = normal, distance = enter });
				}
			}
			hits.Sort ((a, b) => a.distance.CompareTo (b.distance));
			return hits;
		}

		// One fixed step: bodies fall and move, then each pair that starts to overlap with a
		// trigger among them tells the scripts on both.
		internal static void Step () {
			// Bodies move with no collision response, so solid colliders pass through one another.
			// Unity's solver would keep them apart.
			foreach (GameObject go in EngineHost.objects.ToArray ()) {
				Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D> () : null;
				if (body != null) {
					body.velocity = body.velocity + gravity * body.gravityScale * Time.fixedDeltaTime;
					go.transform.position = go.transform.position + (Vector3)(body.velocity * Time.fixedDeltaTime);
				}
			}
			List<Collider2D> cols = ActiveColliders ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			// Pairs are found with no check for a Rigidbody2D. Unity sends trigger messages only
			// when one of the two colliders has a body.
			for (int i = 0; i < cols.Count; i++) {
				for (int j = i + 1; j < cols.Count; j++) {
					Collider2D a = cols [i], b = cols [j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap (a.WorldBounds (), b.WorldBounds ())) {
						now.Add ((a, b));
					}
				}
			}
			// Only pairs that newly overlap are sent, and nothing is sent when a pair stops
			// overlapping. Unity also reports stay and exit.
			foreach ((Collider2D a, Collider2D b) in now) {
				if (!touching.Contains ((a, b)) && a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
					EngineHost.SendTrigger (a.gameObject, b);
					EngineHost.SendTrigger (b.gameObject, a);
				}
			}
			touching.Clear ();
			touching.UnionWith (now);
		}

		static bool Overlap (Bounds a, Bounds b) {
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}
	}
}
