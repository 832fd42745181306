// Replacement for the PathologicalGames pooling plugin (see README): the pools by name.
using System.Collections.Generic;

namespace PathologicalGames {
	public static class PoolManager {
		// A SpawnPool puts itself here in Awake; the newest pool under a name replaces the old one.
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}
}
