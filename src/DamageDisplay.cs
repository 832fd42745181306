using UnityEngine;
using PathologicalGames;

public partial class Damage {

	/// <summary>
	/// Shows the damage as a whole number at position and returns the popup to the "Game" pool a
	/// second later.
	/// </summary>
	public void DisplayDamage(float damage, Vector3 position) {
		label.text = ((int)damage).ToString();
		transform.position = position;
		gamePool = PoolManager.Pools["Game"];
		Invoke("HideDamage", 1f);
	}
}
