/*
 * HideDamage returns this damage label's transform to the pool held in gamePool.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public partial class Damage : MonoBehaviour {

	public Text label;

	private SpawnPool gamePool;

	private void HideDamage() {
		gamePool.Despawn(transform);
	}
}
