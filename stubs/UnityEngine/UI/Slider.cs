// Stand-in for Unity's UI (see README): a slider's value.
namespace UnityEngine.UI {
	public class Slider : Behaviour {
		public float value;
	}
}
