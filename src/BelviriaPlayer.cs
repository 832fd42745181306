/*
 * Holds one player's connection data, units, items, gold and experience, and in Awake keeps a
 * single unit from unitCollection and destroys the rest.
 */
using UnityEngine;

public class BelviriaPlayer : MonoBehaviour {

	public int connectionIndex;
	public string connectionUserID;
	public string connectionUserName;

	public string vehicleID;

	public BelviriaUnit curUnit;
	public BelviriaUnit[] unitCollection;

	public BelviriaItem[] gameItems;

	public ComputerAI ai;

	public bool isAI;
	public int playerGold;

	public int playerExp;

	public bool isAbleToSelectUnit;

	void Awake() {

		if (isAI && unitCollection.Length != 0) {
			// An AI player takes a random unit and hands that unit's sight transforms to its
			// ComputerAI.
			int rand = Random.Range (0, unitCollection.Length);
			curUnit = unitCollection [rand];

			ai.playerSight = curUnit.playerSight;
			ai.obstacleSight = curUnit.obstacleSight;

			foreach (BelviriaUnit units in unitCollection) {
				if (units != curUnit) {
					Destroy (units.gameObject);
				}
			}
		}

		if (isAbleToSelectUnit && !isAI) {

			// A human player uses the saved index, which is 0 when no key is stored; it must lie
			// inside unitCollection.
			int index = PlayerPrefs.GetInt ("SelectedUnit");
			curUnit = unitCollection [index];

			foreach (BelviriaUnit units in unitCollection) {
				if (units != curUnit) {
					Destroy (units.gameObject);
				}
			}
		}


	}
}
