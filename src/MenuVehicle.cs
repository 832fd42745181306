/*
 * Vehicle menu that fetches the "UI" spawn pool on the first Init and otherwise only forwards to
 * the base menu behaviour.
 */
using UnityEngine;

using PathologicalGames;

public class MenuVehicle : Menu {
	SpawnPool uiPool;
	public UnityEngine.UI.Text paginationLabel;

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
	}
	
	public override void Deactivate ()
	{
		base.Deactivate ();
	}
	
	public override void OnBackHandler ()
	{
		base.OnBackHandler ();
	}
}
