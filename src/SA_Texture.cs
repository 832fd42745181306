/*
 * Gives its renderer its own material copy at Awake, then exposes that material's main texture.
 */
using UnityEngine;


public class SA_Texture : MonoBehaviour {


	private void Awake() {
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}

	public Texture texture {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		}
		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}
}
