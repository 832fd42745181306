// Stand-in for Unity's UI (see README): a label.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
