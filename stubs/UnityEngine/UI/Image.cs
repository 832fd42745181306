// Stand-in for Unity's UI (see README): an image with a fill amount, kept between 0 and 1.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp (value, 0, 1); }
		}
	}
}
