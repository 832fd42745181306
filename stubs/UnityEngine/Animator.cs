// Stand-in for the Unity engine (see README): animation parameters.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetTrigger (string trigger) {
		}

		public void SetBool (string parameter, bool value) {
			bools [parameter] = value;
		}

		public bool GetBool (string parameter) {
			return bools.TryGetValue (parameter, out bool value) && value;
		}
	}
}
