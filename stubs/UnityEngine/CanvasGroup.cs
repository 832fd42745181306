// Stand-in for Unity's UI (see README): a group of UI elements.
namespace UnityEngine {
	public class CanvasGroup : Behaviour {
	}
}
