using UnityEngine;
using PathologicalGames;

/// <summary>
/// Pooled explosion that returns itself to the "Game" pool lifeTime seconds after each spawn.
/// </summary>
public class BelviriaEffect : MonoBehaviour {
	public float lifeTime = 0.5f;

	void OnSpawned() {
		Invoke("Despawn", lifeTime);
	}

	void Despawn() {
		PoolManager.Pools["Game"].Despawn(transform);
	}
}
