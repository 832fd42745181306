// Stand-in for the Unity engine (see README): keys and touches, fed by the host.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode> ();
		internal static Touch? touch;

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return released.Contains (key);
		}

		public static int touchCount {
			get { return touch.HasValue ? 1 : 0; }
		}

		public static Touch GetTouch (int index) {
			return touch.Value;
		}

		// A pressed key is released the next frame; a touch rests after its phase has been seen.
		internal static void EndFrame () {
			released.Clear ();
			released.UnionWith (held);
			held.Clear ();
			if (touch.HasValue) {
				TouchPhase phase = touch.Value.phase;
				touch = phase == TouchPhase.Ended || phase == TouchPhase.Canceled ? (Touch?)null : new Touch { position = touch.Value.position, phase = TouchPhase.Stationary };
			}
		}
	}
}
