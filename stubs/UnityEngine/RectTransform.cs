// Stand-in for the Unity engine (see README): the transform of a UI element.
namespace UnityEngine {
	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
