/*
 * Compares a snapshot of every live object with the snapshot from the previous call and returns
 * one line per change. Changes first forgets the duplicate numbers of destroyed objects, then
 * builds the new snapshot with Look, which visits parents first to build paths and stores each
 * result in a table. Shown and hidden lines are reported only for the topmost object that changed,
 * not for its children. Engine events are added last, and the new snapshot replaces the old one.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
	/// <summary>
	/// Tells what changed on screen since the last look: objects shown or hidden, texts, image fills
	/// and sprites, places and sizes of drawn objects and the camera, the order of children, sounds
	/// and scene loads. Of objects with the same path, the later ones carry #2, #3 while they live.
	/// </summary>
	public class ScreenPrinter {
		/// <summary>
		/// A snapshot of one object: its values are kept as strings so the next call can compare
		/// them directly.
		/// </summary>
		class State {
			public bool active;
			public string path, text, fill, sprite, place;
			public GameObject parent;
			public List<GameObject> children = new List<GameObject> ();
		}

		/// <summary>
		/// last is the previous snapshot; numbers keeps each object's path and its duplicate number
		/// for as long as the object lives.
		/// </summary>
		Dictionary<GameObject, State> last = new Dictionary<GameObject, State> ();
		Dictionary<GameObject, (string path, int number)> numbers = new Dictionary<GameObject, (string, int)> ();

		public List<string> Changes () {
			Dictionary<GameObject, State> now = new Dictionary<GameObject, State> ();
			HashSet<GameObject> live = new HashSet<GameObject> (EngineHost.Objects);
			// The keys are copied because entries are removed during the loop.
			foreach (GameObject gone in new List<GameObject> (numbers.Keys)) {
				if (!live.Contains (gone)) {
					numbers.Remove (gone);
				}
			}
			foreach (GameObject go in EngineHost.Objects) {
				Look (go, now);
			}
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<GameObject, State> pair in last) {
				// A destroyed object is reported only if it was active and its parent still exists
				// or it had none, so a destroyed subtree gives one line.
				if (!now.ContainsKey (pair.Key) && pair.Value.active && (pair.Value.parent is null || now.ContainsKey (pair.Value.parent))) {
					lines.Add ("hidden " + pair.Value.path);
				}
			}
			foreach (KeyValuePair<GameObject, State> pair in now) {
				State s = pair.Value;
				// before is null for a new object or one that was inactive. Its values are then
				// compared with defaults: text "", fill "1", no sprite and no place. For example,
				// a newly shown Picture with fill 0 prints "fill 0", but one with fill 1 prints
				// nothing.
				State before = last.TryGetValue (pair.Key, out State b) && b.active ? b : null;
				// now[s.parent] always exists because Look adds a parent before its child. When
				// the parent was itself just shown or hidden, the child's shown or hidden line is
				// skipped.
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
				// An order line is printed only when the set of children is the same and only
				// their sequence changed; adding or removing a child prints none.
				if (last.TryGetValue (pair.Key, out State was) && was.children.Count == s.children.Count && s.children.TrueForAll (was.children.Contains) && !s.children.SequenceEqual (was.children)) {
					lines.Add (s.path + " order: " + string.Join (", ", s.children.Select (c => c.name)));
				}
			}
			foreach (string e in EngineHost.TakeEvents ()) {
				lines.Add (e);
			}
			last = now;
			return lines;
		}

		/// <summary>
		/// An object already in now is returned as it is, so a parent reached through several
		/// children is only looked at once.
		/// </summary>
		State Look (GameObject go, Dictionary<GameObject, State> now) {
			if (now.TryGetValue (go, out State seen)) {
				return seen;
			}
			State s = new State { active = go.activeInHierarchy, parent = go.transform.parent == null ? null : go.transform.parent.gameObject };
			string path = s.parent == null ? go.name : Look (s.parent, now).path + "/" + go.name;
			// A number is given again when the object is new or its path changed. The lowest free
			// number for that path is taken, so a second "Canvas/Label" gets 2 and shows as
			// "Canvas/Label#2". It keeps that number even after the first one is destroyed.
			if (!numbers.TryGetValue (go, out (string path, int number) n) || n.path != path) {
				n = (path, 1);
				while (numbers.ContainsValue (n)) {
					n.number++;
				}
				numbers [go] = n;
			}
			s.path = n.number == 1 ? path : path + "#" + n.number;
			for (int i = 0; i < go.transform.childCount; i++) {
				s.children.Add (go.transform.GetChild (i).gameObject);
			}
			Text text = go.GetComponent<Text> ();
			TextMesh mesh = go.GetComponent<TextMesh> ();
			// A Text component takes precedence over a TextMesh on the same object.
			s.text = text != null ? text.text : mesh != null ? mesh.text : null;
			Image image = go.GetComponent<Image> ();
			if (image != null) {
				// For example, 0.5 becomes "0.5", 1 becomes "1" and 0.333 becomes "0.33".
				s.fill = image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
				s.sprite = image.sprite == null ? null : image.sprite.name;
			}
			// Only renderers and cameras get a place, written as the world position. The scale is
			// added when x or y is not 1, for example on a unit facing left.
			if (go.GetComponent<Renderer> () != null || go.GetComponent<Camera> () != null) {
				Vector3 scale = go.transform.localScale;
				s.place = go.transform.position + (scale.x != 1 || scale.y != 1 ? " scale " + scale : "");
			}
			now [go] = s;
			return s;
		}
	}
}
