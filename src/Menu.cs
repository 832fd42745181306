/*
 * Base menu screen: Activate and Deactivate keep the GameObject's active state and IsActive in
 * step, and releasing Escape calls the overridable back handler.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public bool Inited, IsActive;
	public Transform animAreaPanel;

	public virtual void Init() {

	}

	public virtual void Activate() {
		gameObject.SetActive(true);
		IsActive = true;
	}

	public virtual void Deactivate() {
		gameObject.SetActive(false);
		IsActive = false;
	}

	public virtual void OnBackHandler() {
		FrontMenuController.core.ChangeMenu(0);
	}

	// Update is called once per frame
	protected virtual void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			OnBackHandler();
		}
	}
}
