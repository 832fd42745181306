// Replacement for the D2D helper plugin (see README): destroys an object when there is one.
using UnityEngine;

public static class D2D_Helper {
	public static void Destroy(Object o) {
		if (o != null) Object.Destroy(o);
	}
}
