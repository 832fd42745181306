// Stand-in for the Unity engine (see README): inspector attributes (no behaviour).
using System;

namespace UnityEngine {
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}
}
