/*
 * Shows one status string on a title TextMesh and a matching shadow TextMesh, and a static text
 * property reaches the first SA_StatusBar found in the scene.
 */
using UnityEngine;


public class SA_StatusBar : MonoBehaviour {
		
	public TextMesh title;
	public TextMesh shadow;


	public void SetText(string text) {
		title.text = text;
		shadow.text = text;
	}

	static public string text {

		// Searches the scene on every get and set; with no bar, get returns an empty string and
		// set does nothing.
		get  {
			SA_StatusBar bar = GameObject.FindObjectOfType<SA_StatusBar>(); 
			if(bar == null) {
				return string.Empty;
			}
			
			return bar.title.text;
		}

		set {
			SA_StatusBar bar = GameObject.FindObjectOfType<SA_StatusBar>(); 
			if(bar == null) {
				return;
			}

			bar.SetText(value);
		}

	}

}
