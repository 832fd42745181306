/*
 * Achievement menu that fetches the "UI" spawn pool once, on the first Init, and otherwise keeps
 * the base menu behaviour.
 */
using UnityEngine;

using PathologicalGames;

public class MenuAchievement : Menu {

	SpawnPool uiPool;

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
