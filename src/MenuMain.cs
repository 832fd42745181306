/*
 * Main menu that shows the player's gold and experience and picks a rank icon from experience
 * thresholds, all on the first Init only; Escape does nothing here because the back handler is
 * empty.
 */
using UnityEngine;

using PathologicalGames;

public class MenuMain : Menu {
	SpawnPool uiPool;
	public UnityEngine.UI.Text goldText, expText; 
	public UnityEngine.UI.Image rankIcon;
	public override void Init ()
	{
		if (!Inited) {
			Inited = true;
			
			uiPool = PoolManager.Pools ["UI"];

			int EXP = PlayerData.getSharedInstance ().playerExp;

			this.goldText.text = PlayerData.getSharedInstance().playerGold.ToString();
			this.expText.text = EXP.ToString ();

			// Each band loads its own sprite, e.g. EXP 250 falls in 200 to 299 and loads telor-4;
			// EXP of 1200 or more matches no band and leaves the icon unchanged.
			if (EXP < 50) {
				this.rankIcon.sprite = Resources.Load<Sprite> ("telor");
			} else if (EXP >= 50 && EXP < 100) {
				this.rankIcon.sprite = Resources.Load<Sprite> ("telor-2");
			} else if (EXP >= 100 && EXP < 200) {
				this.rankIcon.sprite = Resources.Load<Sprite> ("telor-3");
			} else if (EXP >= 200 && EXP < 300) {
				this.rankIcon.sprite = Resources.Load<Sprite> ("telor-4");
			} else if (EXP >= 300 && EXP < 800) {
				this.rankIcon.sprite = Resources.Load<Sprite> ("telor-5");
			} else if (EXP >= 800 && EXP < 1200) {
				this.rankIcon.sprite = Resources.Load<Sprite> ("telor-6");
			}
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
	
	}
}
