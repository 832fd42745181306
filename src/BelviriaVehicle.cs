/*
 * Attaches to a game object, but its Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class BelviriaVehicle : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
