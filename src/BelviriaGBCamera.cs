/*
 * Moves the camera. A one-finger drag pans it once a short hold-and-move gate has passed;
 * otherwise it eases toward a target transform plus offset. Every frame its local position is
 * clamped to cameraBound with z forced to 0. IsMovingByPointers is the shared switch: the gate
 * sets it, the touch ending clears it, and following pauses while it is true.
 */
using UnityEngine;
using DG.Tweening;

public class BelviriaGBCamera : MonoBehaviour {

	public Rect cameraBound;

	public bool IsMovingByPointers;

	public bool IsFollowingTarget;
	public Transform target;
	public Vector3 offset;

	public float followSpeed = 7f;
	public float dragTolerance = 0.2f;
	
	Vector3 maxTouchPos = new Vector3 (250, 250, 0);
	Vector3 minTouchPos = new Vector3 (250, 150, 0);

	Vector3 maxTouchPosWorld;

	Vector3 startCamPos;
	Vector2 startTouchPos;

	float panDelayTolerance = 0.3f;

	bool touchBegin;

	float panDistanceTolerance = 0.2f;

	float touchElapsed;

	Vector2 curTouchPos;

	// Use this for initialization
	void Start () {

		maxTouchPosWorld = Camera.main.ScreenToWorldPoint (maxTouchPos);
		minTouchPos = Camera.main.ScreenToWorldPoint (minTouchPos);
			
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.touchCount > 0) {
			if (Input.touchCount == 1) {

				Touch touch = Input.GetTouch(0);
				curTouchPos = touch.position;

				if (touch.phase == TouchPhase.Began) {
					touchElapsed = 0;
					touchBegin = true;
					IsMovingByPointers = false;

					startCamPos = transform.position;
					startTouchPos = touch.position;
				}

				// Drags pan only inside this screen-pixel region, and only after the gate below
				// enabled panning on an earlier frame.
				if ((curTouchPos.x >= 0 && curTouchPos.y >= 280) || (curTouchPos.x >= 300 && curTouchPos.y >= 150)) {
					if (touch.phase == TouchPhase.Moved && IsMovingByPointers) {
					
					
						float diffX = touch.position.x - startTouchPos.x;
						float diffY = touch.position.y - startTouchPos.y;
					
						// The camera moves opposite the finger, measured from where both were when
						// the touch began. With dragTolerance 0.2, dragging 100 pixels right
						// shifts it 20 units left.
						float nextX = startCamPos.x - (diffX * dragTolerance);
						float nextY = startCamPos.y - (diffY * dragTolerance);

						diffX = diffX > 0 ? diffX : -diffX;
						diffY = diffY > 0 ? diffY : -diffY;

						float diffTotal = diffX + diffY;

						if (diffTotal >= panDistanceTolerance) {
							transform.position = new Vector3 (nextX, nextY, 0);
							Vector3 tempPos = transform.localPosition;
							tempPos.z = 0;
							transform.localPosition = tempPos;
						}
					
					}

				}

				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					touchBegin = false;
					IsMovingByPointers = false;
				}

			} else if (Input.touchCount == 2) {

			}
		}

		if (touchBegin && !IsMovingByPointers) {
			if (touchElapsed < panDelayTolerance) {
				touchElapsed += Time.deltaTime;
				if (touchElapsed >= panDelayTolerance) {
					// Clamping to exactly panDelayTolerance lets the equality test below detect
					// that the 0.3 s hold has passed.
					touchElapsed = panDelayTolerance;

				}
			}

			float diffX = curTouchPos.x - startTouchPos.x;
			float diffY = curTouchPos.y - startTouchPos.y;

			float distX = diffX > 0 ? diffX : -diffX;
			float distY = diffY > 0 ? diffY : -diffY;

			// The test uses the product of the two axes, so a purely horizontal or vertical drag
			// never enables panning. Moving 3 by 1 pixels gives 3, which passes.
			if (distX * distY >= 1.5f && touchElapsed == panDelayTolerance)
				IsMovingByPointers = true;
		}

		if (target != null && IsFollowingTarget && !IsMovingByPointers) {
			Vector3 nextTarget = target.position + offset;
			// Lerping by followSpeed * deltaTime closes a fixed share of the gap each frame: about
			// 12% at speed 7 and 60 fps.
			transform.position = Vector3.Lerp (transform.position, nextTarget, followSpeed * Time.deltaTime);
		}

		Vector3 pos = transform.localPosition;
		pos.z = 0;

		// cameraBound.width and height serve as the maximum x and y, not as sizes added to x and
		// y.
		if (pos.x > cameraBound.width)
			pos.x = cameraBound.width;
		if (pos.x < cameraBound.x)
			pos.x = cameraBound.x;
		if (pos.y < cameraBound.y)
			pos.y = cameraBound.y;
		if (pos.y > cameraBound.height)
			pos.y = cameraBound.height;
		
		transform.localPosition = pos;
	}

	public void StartFollowingTarget() {
		IsFollowingTarget = true;
	}

	public void StopFollowingTarget() {
		IsFollowingTarget = false;
	}

	public void DestroyTarget() {
		target = null;
	}

	public void SetTarget(Transform target, Vector3 offset) {
		this.target = target;
		this.offset = offset;
		IsFollowingTarget = true;
	}
}
