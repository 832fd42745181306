/*
 * Base MonoBehaviour whose empty virtual Start and Update let subclasses override.
 */
using UnityEngine;

public class BelviriaMonoBehaviour : MonoBehaviour {
	
	protected virtual void Start(){ }
	protected virtual void Update(){ }
}
