/*
 * Sets global 2D gravity from a random wind, shown by an arrow and a label. ChangeWindForce picks
 * a new direction and strength. UpdateWindPowerInTurn nudges the strength by −1, 0 or +1 within
 * 0–25, and both end in ApplyGravity.
 */
using UnityEngine;
using UnityEngine.UI;

public class BelviriaWindMgr : MonoBehaviour {
    public Image windBG;
    public Text windLabel;

    public GameObject windArrow;

    public float curAngle;
    public int curPower;

    private float defaultWindGravity = 15;
    private float windMaxThreshold = 10;

    private float[] windAngles = { 0f, 3.14f, -1.57f, 0.785f, -0.785f, 2.355f, -2.355f };
    private int maxWindPower = 25;

    public void ChangeWindForce() {
        // The integer Random.Range excludes its maximum, so this gives 0–24, while per-turn
        // nudging can still reach 25.
        curPower = Random.Range(0, maxWindPower);
        curAngle = windAngles[Random.Range(0, windAngles.Length)];

        windArrow.transform.eulerAngles = new Vector3(0, 0, curAngle * 180 / 3.1415927f);
        windLabel.text = curPower.ToString();

        ApplyGravity();
    }

    public void UpdateWindPowerInTurn() { // change its wind power -1, 0, 1 every turn
        int addFactor = Random.Range(-1, 2);
        curPower += addFactor;

        if(curPower < 0) {
            curPower = 0;
        }
        if(curPower > maxWindPower) {
            curPower = maxWindPower;
        }

        windLabel.text = curPower.ToString();

        ApplyGravity();
    }

    private void ApplyGravity() {
        // Full wind of 25 at angle 0 gives gravity (10, −15); zero wind leaves plain (0, −15)
        // downward.
        float x = Mathf.Cos(curAngle) * ((float)curPower / maxWindPower) * windMaxThreshold;
        float y = Mathf.Sin(curAngle) * ((float)curPower / maxWindPower) * windMaxThreshold;

        y -= defaultWindGravity;

        Physics2D.gravity = new Vector2(x, y);
    }
}
