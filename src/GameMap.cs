/*
 * Holds the map's spawnPoints array for other code to read; its Start and Update are empty.
 */
using UnityEngine;

public class GameMap : MonoBehaviour {

	public SpawnPoint[] spawnPoints;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
