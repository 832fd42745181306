/*
 * Attribute bar that shows a value out of 1000 and animates its fill up from empty over 0.2
 * seconds after each SetValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleAttribute : MonoBehaviour {
	private const int MAX_VALUE = 1000;
	public Image bg, bar;
	public Text valueLabel;
	private float elapsed, animateDelay = 0.2f, valueRatio;

	public void SetValue(float val) {
		valueRatio = val / MAX_VALUE;
		valueLabel.text = ((int) val).ToString();
		bar.fillAmount = 0;
		elapsed = 0;
	}

	void Update() {
		if (elapsed < animateDelay) {
			elapsed += Time.deltaTime;
			if (elapsed >= animateDelay) {
				elapsed = animateDelay;
			}
			// E.g. value 500 at 0.1 seconds gives a fill of 0.25 and ends at 0.5.
			bar.fillAmount = elapsed / animateDelay * valueRatio;
		}
	}
}
