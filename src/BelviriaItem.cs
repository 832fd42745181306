/*
 * Tracks whether a carried item is enabled or used; UseItem reports its id to GameController,
 * flags it and hides its GameObject.
 */
using UnityEngine;

public class BelviriaItem : MonoBehaviour {

	public BelviriaPlayer owner;
	public string id;

	public bool IsEnable;
	public bool IsUsed;

	public void SetOwner (BelviriaPlayer player) {
		owner = player;
	}

	public void Enable () {
		IsEnable = true;
	}

	public void Disable () {
		IsEnable = false;
	}

	public void Used () {
		IsUsed = true;
	}

	public void UseItem () {
		GameController.core.UseItem (id);
		IsUsed = true;
		gameObject.SetActive (false);
	}
}
