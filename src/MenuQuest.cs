/*
 * Quest menu whose quest buttons load a scene named from an index and play the confirm sound; the
 * rest is base menu behaviour.
 */
using UnityEngine;

using PathologicalGames;

public class MenuQuest : Menu {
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

	/// <summary>
	/// E.g. i = 3 loads the scene "Quest3".
	/// </summary>
	public void OnQuest(int i) {
		BelviriaRootController.instance.LoadScene ("Quest" + i, 2, false, true, false, true);
		BelviriaResource.instance.PlayOKSound ();
	}
}
