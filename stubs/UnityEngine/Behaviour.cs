// Stand-in for the Unity engine (see README): a component that can be switched on and off.
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				enabledFlag = value;
				if (this is MonoBehaviour mb) {
					EngineHost.UpdateState (mb);
				}
			}
		}
	}
}
