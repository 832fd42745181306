using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player {
	/// <summary>
	/// Turns a typed line into what a player's finger would do: a UI button's call, a key, a touch,
	/// or time passing. Each line is followed by at least one frame.
	/// </summary>
	public static class Commands {
		/// <summary>Runs one line; false for "quit".</summary>
		public static bool Run (string line) {
			string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				return true;
			}
			if (words [0] == "quit") {
				return false;
			}
			if (words [0] == "wait" && words.Length == 2) {
				EngineHost.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else if (words [0] == "key" && words.Length == 2) {
				EngineHost.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), words [1]));
				EngineHost.Frame ();
				EngineHost.Frame ();
			} else if (words [0] == "touch" && words.Length == 4) {
				TouchPhase phase = (TouchPhase)Enum.Parse (typeof (TouchPhase), words [1], true);
				EngineHost.SetTouch (phase, float.Parse (words [2], CultureInfo.InvariantCulture), float.Parse (words [3], CultureInfo.InvariantCulture));
				EngineHost.Frame ();
			} else {
				Call (line.Trim ());
				EngineHost.Frame ();
			}
			return true;
		}

		/// <summary>"Target.Method [args]": Target is a component type or an object name, the first
		/// match among the loaded objects, active ones first.</summary>
		static void Call (string line) {
			Match m = Regex.Match (line, "^(.+?)\\.(\\w+)(?:\\s+(.*))?$");
			if (!m.Success) {
				Console.WriteLine ("not understood: " + line);
				return;
			}
			List<string> args = new List<string> ();
			foreach (Match a in Regex.Matches (m.Groups [3].Value, "\"([^\"]*)\"|(\\S+)")) {
				args.Add (a.Groups [1].Success ? a.Groups [1].Value : a.Groups [2].Value);
			}
			object target = Find (m.Groups [1].Value);
			if (target == null) {
				Console.WriteLine ("no object or component: " + m.Groups [1].Value);
				return;
			}
			List<object> receivers = new List<object> ();
			if (target is GameObject go) {
				receivers.AddRange (go.GetComponents<Component> ());
			} else {
				receivers.Add (target);
			}
			foreach (object receiver in receivers) {
				foreach (MethodInfo method in receiver.GetType ().GetMethods ()) {
					if (method.Name == m.Groups [2].Value && method.GetParameters ().Length == args.Count) {
						try {
							method.Invoke (receiver, Convert (method.GetParameters (), args));
						} catch (TargetInvocationException e) {
							Debug.LogError (e.InnerException);
						}
						return;
					}
				}
			}
			GameObject owner = target as GameObject ?? ((Component)target).gameObject;
			foreach (MethodInfo method in typeof (ScreenPlacementExtension).GetMethods ()) {
				ParameterInfo[] ps = method.GetParameters ();
				if (method.Name == m.Groups [2].Value && ps.Length == args.Count + 1 && ps [0].ParameterType == typeof (GameObject)) {
					List<object> values = new List<object> { owner };
					values.AddRange (Convert (ps [1..], args));
					method.Invoke (null, values.ToArray ());
					return;
				}
			}
			Console.WriteLine ("no method " + m.Groups [2].Value + " with " + args.Count + " argument(s) on " + m.Groups [1].Value);
		}

		static object Find (string name) {
			foreach (bool activeOnly in new[] { true, false }) {
				foreach (GameObject go in EngineHost.Objects) {
					if (activeOnly && !go.activeInHierarchy) {
						continue;
					}
					if (go.name == name) {
						return go;
					}
					foreach (Component c in go.GetComponents<Component> ()) {
						if (c.GetType ().Name == name) {
							return c;
						}
					}
				}
			}
			return null;
		}

		static object[] Convert (ParameterInfo[] ps, List<string> args) {
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) {
				Type t = ps [i].ParameterType;
				values [i] = t.IsEnum ? Enum.Parse (t, args [i], true) : System.Convert.ChangeType (args [i], t, CultureInfo.InvariantCulture);
			}
			return values;
		}
	}
}
