/*
 * Matchmaking wait screen: activation resets the counters and schedules OnFindMatch 11 seconds
 * later, while each frame advances an mm:ss timer and cycles the dotted status text. Once
 * OnFindMatch runs, finalSelected freezes the display and blocks back navigation; deactivating
 * first cancels the pending call so no scene loads.
 */
using UnityEngine;

using PathologicalGames;

public class MenuMatchMaking : Menu {
	SpawnPool uiPool;

	string[] findingTexts = new string[] { "Finding Match", "Finding Match.", "Finding Match..", "Finding Match..." };

	public float findElapsed;
	public UnityEngine.UI.Text findingMatchText;
	public UnityEngine.UI.Text timerText;

	int curFindIndex;
	float changeTextDelay = 0.2f, changeTextElapsed;

	int lastSecond;

	bool finalSelected;
	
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
		curFindIndex = 0;
		findElapsed = 0;
		changeTextElapsed = 0;
		UpdateText ();
		this.Invoke ("OnFindMatch", 11);
		// -1 differs from any computed second, so the first Update always writes the timer text.
		lastSecond = -1;

		finalSelected = false;
	}

	void UpdateText() {
		this.findingMatchText.text = findingTexts [curFindIndex];
	}
	
	public override void Deactivate ()
	{
		base.Deactivate ();

		if (this.IsInvoking ("OnFindMatch")) {
			this.CancelInvoke ("OnFindMatch");
		}
	}
	
	public override void OnBackHandler ()
	{
		if (this.finalSelected) {
			return;
		}

		// Only hides this screen, without the base menu change.
		Deactivate ();
		BelviriaResource.instance.PlayOKSound ();
	}

	protected override void Update ()
	{
		base.Update ();
		if (this.finalSelected) {
			return;
		}

		findElapsed += Time.deltaTime;

		// E.g. 75.4 seconds gives sec 15 and min 1, shown as 01:15.
		int sec = Mathf.FloorToInt (findElapsed % 60);

		int min = Mathf.FloorToInt (findElapsed / 60f % 60);

		if (lastSecond != sec) {
			lastSecond = sec;

			this.timerText.text = NormalizeTime (min) + ":" + NormalizeTime (sec);
		}

		if (changeTextElapsed < changeTextDelay) {
			changeTextElapsed += Time.deltaTime;
			// Every 0.2 seconds the index steps on, wrapping to 0 after the last of the four
			// strings.
			if (changeTextElapsed >= changeTextDelay) {
				changeTextElapsed = 0;
				curFindIndex++;
				if (curFindIndex == findingTexts.Length) {
					curFindIndex = 0;
				}

				this.UpdateText ();
			}
		}
	}

	public void OnFindMatch() {
		this.finalSelected = true;
		BelviriaRootController.instance.LoadScene ("GamePlay", 2, false, true, false, true);
		BelviriaResource.instance.PlayOKSound ();
	}

	private string NormalizeTime(int val) {
		string str = val.ToString ();
		if (val < 10) {
			str = "0" + str;
		}

		return str;
	}
}
