/*
 * Tracks charging state: Charge sets the flag and zeroes elapsed time, and Release clears the
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitShootBar : MonoBehaviour {
	public Image barBG;
	public Image bar;

	public bool IsCharging;
	
	private float chargeDelay = 3;
	private float chargeElapsed;

	public void Charge() {
		IsCharging = true;
		chargeElapsed = 0;
	}

	public void Release() {
		IsCharging = false;
	
	}
}
