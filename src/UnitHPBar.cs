/*
 * Keeps a unit's HP and fuel bars floating 0.9 units above it and fills them as fractions.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitHPBar : MonoBehaviour {

	public Image hpBG;
	public Image hpBar;
	public Text unitName;
	
	public BelviriaUnit unit;
	
	public GameObject fuelUI;
	public Image fuelBar;
	
	public Vector3 offset = new Vector3(0, 0.9f, 0);

	/// <summary>
	/// maxHP must be non-zero; curHP 30 of 120 fills a quarter.
	/// </summary>
	public void SetHP(float curHP, float maxHP) {
		hpBar.fillAmount = curHP / maxHP;
	}
	
	void Update () {
		if(unit != null) {
	    	transform.position = unit.transform.position + offset;
		}
	}
	
	public void SetName(string newName) {
		unitName.text = newName;
	}
	
	/// <summary>
	/// fuelVal is the fraction used, so 0.25 leaves the bar 0.75 full.
	/// </summary>
	public void SetFuelBar(float fuelVal) {
		fuelBar.fillAmount = 1 - fuelVal;
	}
}
