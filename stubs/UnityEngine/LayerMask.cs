// Stand-in for the Unity engine (see README): layer names, each given a number on first use.
using System.Collections.Generic;

namespace UnityEngine {
	public static class LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "Ignore Raycast", 2 }, { "Ground", 8 } };

		public static int NameToLayer (string layerName) {
			if (!layers.TryGetValue (layerName, out int layer)) {
				layer = 9 + layers.Count;
				layers [layerName] = layer;
			}
			return layer;
		}
	}
}
