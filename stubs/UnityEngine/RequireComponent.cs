// Stand-in for the Unity engine (see README): adds the named component along with the script.
using System;

namespace UnityEngine {
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent (Type type) {
			this.type = type;
		}
	}
}
