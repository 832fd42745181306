/*
 * Shop screen with category tabs and item text fields; activation always reselects category 0,
 * while tab and buy presses only switch tabs or play the confirm sound.
 */
using UnityEngine;

using PathologicalGames;

public class MenuShop : Menu {
	public BelviriaButton[] categoryButtons;

	SpawnPool uiPool;
	BelviriaButton curButtonSelectedButton;
	public UnityEngine.UI.Text itemName, itemDesc;
	public UnityEngine.UI.Text[] itemAttributesLabel;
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

		ChangeCategory (0);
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
	/// Puts the chosen tab last so it draws on top; choosing 0 or 2 first moves the other end tab
	/// to the front, e.g. order 2,1,0 becomes 0,1,2 on choosing 2.
	/// </summary>
	private void ChangeCategory(int catID) {
		this.curButtonSelectedButton = this.categoryButtons [catID];

		if (catID == 2) {
			this.categoryButtons [0].transform.SetAsFirstSibling ();
		} else if (catID == 0) {
			this.categoryButtons[2].transform.SetAsFirstSibling ();
		}
		this.curButtonSelectedButton.transform.SetAsLastSibling ();
	}

	public void OnCategoryButtonTriggered(int catID) {
		this.ChangeCategory (catID);
		BelviriaResource.instance.PlayOKSound ();
	}

	public void OnBuyTriggered() {
		BelviriaResource.instance.PlayOKSound ();
	}
}
