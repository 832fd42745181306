// Replacement for the PathologicalGames pooling plugin (see README): the preload settings of one prefab.
using UnityEngine;

namespace PathologicalGames {
	public class PrefabPool {
		public Transform prefab;
		public int preloadAmount;

		public PrefabPool(Transform prefab) {
			this.prefab = prefab;
		}
	}
}
