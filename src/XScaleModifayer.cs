/*
 * Rescales its object each physics step, or only at Awake, so its bounds width matches XMaxSize
 * percent of the screen width.
 */
using UnityEngine;


public class XScaleModifayer : MonoBehaviour {
	public bool scaleDownOnly = false;
	public bool calulateStartOnly = false;
	public float XMaxSize = 10;
	
	void Awake () {
		Calculate();
	}

	void FixedUpdate () {
		if(!calulateStartOnly)
			Calculate();
	}

	public void Calculate() {
		Rect r = PreviewScreenUtil.getObjectBounds(gameObject);

		// For example, a 1080-wide screen with XMaxSize 10 gives maxSize 108; a bounds width of
		// 216 then gives scale 0.5, which multiplies the current localScale.
		float maxSize = Screen.width / 100f * XMaxSize;
		if(r.width < maxSize && scaleDownOnly) {
			return;
		}

		float scale = maxSize / r.width;

		transform.localScale = transform.localScale * scale;
	}
}
