/*
 * Versus mode picker: PvP loads its gameplay scene directly, while versus AI opens a unit select
 * canvas whose choice is saved to PlayerPrefs before gameplay loads. finalSelected, reset on each
 * Activate, stops repeat picks and back navigation after a choice.
 */
using UnityEngine;

using PathologicalGames;

public class MenuVersus : Menu {
	SpawnPool uiPool;

	public MenuMatchMaking matchMaking;

	bool finalSelected;
	public GameObject unitSelectCanvas;

	public override void Init ()
	{
		if (!Inited) {
			Inited = true;
			
			uiPool = PoolManager.Pools ["UI"];
		}
	}
	
	public override void Activate ()
	{
		base.Activate ();
		finalSelected = false;
	}
	
	public override void Deactivate ()
	{
		base.Deactivate ();
	}
	
	public override void OnBackHandler ()
	{
		if (finalSelected) {
			return;
		}

		// Hides this screen first, then the base handler requests menu 0.
		Deactivate ();
		base.OnBackHandler ();
		BelviriaResource.instance.PlayOKSound ();
	}

	public void OnPvP() {
		if (this.finalSelected) {
			return;
		}
		finalSelected = true;
		BelviriaRootController.instance.LoadScene ("GamePlayPVP", 2, false, true, false, true);
		BelviriaResource.instance.PlayOKSound ();
	}

	public void OnVSAI() {
		if (this.finalSelected) {
			return;
		}
		this.finalSelected = true;
		this.unitSelectCanvas.SetActive (true);
		BelviriaResource.instance.PlayOKSound();
	}

	public void SelectUnit(int i) {
		PlayerPrefs.SetInt("SelectedUnit", i);
		BelviriaRootController.instance.LoadScene ("GamePlay", 2, false, true, false, true);
	}
}
