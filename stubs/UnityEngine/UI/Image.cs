// Stand-in for Unity's UI (see README): an image with a fill amount.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}
}
