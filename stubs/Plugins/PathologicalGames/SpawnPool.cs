// Replacement for the PathologicalGames pooling plugin (see README): the pool component.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
	public class SpawnPool : MonoBehaviour {
		public string poolName;

		// Every instance made from each prefab, spawned or not.
		Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();
		HashSet<Transform> spawned = new HashSet<Transform>();

		void Awake() {
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(Transform prefab) {
			return Spawn(prefab, prefab.position, prefab.rotation);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) {
			Transform instance = null;
			foreach (Transform candidate in InstancesOf(prefab)) {
				if (!spawned.Contains(candidate)) {
					instance = candidate;
					break;
				}
			}
			if (instance == null) {
				instance = CreateInstance(prefab);
			}
			instance.position = pos;
			instance.rotation = rot;
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			// OnSpawned reaches only this object here; PoolManager broadcasts it to the instance's
			// children as well.
			instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		/// <summary>
		/// No OnDespawned message is sent here, unlike PoolManager.
		/// </summary>
		public void Despawn(Transform instance) {
			spawned.Remove(instance);
			instance.gameObject.SetActive(false);
		}

		public bool IsSpawned(Transform instance) {
			return spawned.Contains(instance);
		}

		public void CreatePrefabPool(PrefabPool prefabPool) {
			for (int i = 0; i < prefabPool.preloadAmount; i++) {
				CreateInstance(prefabPool.prefab).gameObject.SetActive(false);
			}
		}

		Transform CreateInstance(Transform prefab) {
			Transform instance = Instantiate(prefab.gameObject).transform;
			instance.SetParent(transform, false);
			InstancesOf(prefab).Add(instance);
			return instance;
		}

		List<Transform> InstancesOf(Transform prefab) {
			List<Transform> list;
			if (!instances.TryGetValue(prefab, out list)) {
				list = new List<Transform>();
				instances[prefab] = list;
			}
			return list;
		}
	}
}
