// Replacement for the preview screen utility plugin (see README): an object's size on screen.
using UnityEngine;

public static class PreviewScreenUtil {
	// The screen-pixel rectangle of the object's renderer bounds, as seen by the main camera.
	public static Rect getObjectBounds(GameObject go) {
		Bounds bounds = go.GetComponent<Renderer>().bounds;
		Vector3 min = Camera.main.WorldToScreenPoint(bounds.min);
		Vector3 max = Camera.main.WorldToScreenPoint(bounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
