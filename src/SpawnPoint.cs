/*
 * Records which unit occupies a spawn point; RemoveUnit clears it back to null.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {
	public BelviriaUnit unit;
	
	public void SetUnit(BelviriaUnit unit) {
		this.unit = unit;
	}
	
	public void RemoveUnit() {
		unit = null;
	}
}
