using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
	/// <summary>
	/// Tells what changed on screen since the last look: objects shown or hidden, texts, image fills
	/// and sprites, places of drawn objects and the camera, sounds and scene loads.
	/// </summary>
	public class ScreenPrinter {
		class State {
			public bool active;
			public string path, text, fill, sprite, place;
			public GameObject parent;
		}

		Dictionary<GameObject, State> last = new Dictionary<GameObject, State> ();

		public List<string> Changes () {
			Dictionary<GameObject, State> now = new Dictionary<GameObject, State> ();
			foreach (GameObject go in EngineHost.Objects) {
				now [go] = Look (go);
			}
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<GameObject, State> pair in last) {
				if (!now.ContainsKey (pair.Key) && pair.Value.active && (pair.Value.parent is null || now.ContainsKey (pair.Value.parent))) {
					lines.Add ("hidden " + pair.Value.path);
				}
			}
			foreach (KeyValuePair<GameObject, State> pair in now) {
				State s = pair.Value;
				State before = last.TryGetValue (pair.Key, out State b) && b.active ? b : null;
				bool parentShown = s.parent != null && now [s.parent].active && !(last.TryGetValue (s.parent, out State pb) && pb.active);
				bool parentHidden = s.parent != null && !now [s.parent].active && last.TryGetValue (s.parent, out State ph) && ph.active;
				if (s.active && before == null && !parentShown) {
					lines.Add ("shown " + s.path);
				} else if (!s.active && before != null && !parentHidden) {
					lines.Add ("hidden " + s.path);
				}
				if (!s.active) {
					continue;
				}
				if (s.text != null && s.text != (before == null ? "" : before.text)) {
					lines.Add (s.path + ": \"" + s.text + "\"");
				}
				if (s.fill != null && s.fill != (before == null ? "1" : before.fill)) {
					lines.Add (s.path + " fill " + s.fill);
				}
				if (s.sprite != null && s.sprite != (before == null ? null : before.sprite)) {
					lines.Add (s.path + " image " + s.sprite);
				}
				if (s.place != null && s.place != (before == null ? null : before.place)) {
					lines.Add (s.path + " at " + s.place);
				}
			}
			foreach (string e in EngineHost.TakeEvents ()) {
				lines.Add (e);
			}
			last = now;
			return lines;
		}

		static State Look (GameObject go) {
			State s = new State { active = go.activeInHierarchy, path = go.name, parent = go.transform.parent == null ? null : go.transform.parent.gameObject };
			for (Transform t = go.transform.parent; t != null; t = t.parent) {
				s.path = t.name + "/" + s.path;
			}
			Text text = go.GetComponent<Text> ();
			TextMesh mesh = go.GetComponent<TextMesh> ();
			s.text = text != null ? text.text : mesh != null ? mesh.text : null;
			Image image = go.GetComponent<Image> ();
			if (image != null) {
				s.fill = image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
				s.sprite = image.sprite == null ? null : image.sprite.name;
			}
			if (go.GetComponent<Renderer> () != null || go.GetComponent<Camera> () != null) {
				s.place = go.transform.position.ToString ();
			}
			return s;
		}
	}
}
