using UnityEngine;

/// <summary>
/// The lobby's character view.
/// </summary>
public class CharacterView : MonoBehaviour {

	public void Hide() {
		gameObject.SetActive(false);
	}
}
