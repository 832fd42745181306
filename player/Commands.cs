/*
 * Turns typed command lines into input for the game. Run trims the line and splits it into words,
 * returns false only for "quit", and otherwise passes the line to Act. Parse failures are caught
 * in Run and printed, so the loop keeps going. Act handles "wait", "key" and "touch" by their
 * exact word counts and sends anything else to Call. Call finds a target object by name or a
 * component by type name, then uses reflection to call a method matching the name and argument
 * count on it. If none matches, it tries the ScreenPlacementExtension methods with the object
 * passed first.
 */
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
			// Runs of spaces are collapsed, so "key  Space" gives two words.
			string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				return true;
			}
			if (words [0] == "quit") {
				return false;
			}
			try {
				Act (line.Trim (), words);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) {
				Console.WriteLine ("not understood: " + line.Trim () + " (" + (e is InvalidCastException ? "an argument of a type that cannot be typed" : e.Message) + ")");
			}
			return true;
		}

		static void Act (string line, string[] words) {
			// Each form needs its exact word count; "wait" with a missing or extra word falls
			// through to Call.
			if (words [0] == "wait" && words.Length == 2) {
				// The invariant culture makes "0.5" parse the same in every locale.
				EngineHost.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else if (words [0] == "key" && words.Length == 2) {
				// Key names are matched with exact case here, unlike touch phases below. A key
				// press is followed by two frames.
				EngineHost.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), words [1]));
				EngineHost.Frame ();
				EngineHost.Frame ();
			} else if (words [0] == "touch" && words.Length == 4) {
				// The phase is case-insensitive, so "touch began 120 40" works.
				TouchPhase phase = (TouchPhase)Enum.Parse (typeof (TouchPhase), words [1], true);
				EngineHost.SetTouch (phase, float.Parse (words [2], CultureInfo.InvariantCulture), float.Parse (words [3], CultureInfo.InvariantCulture));
				EngineHost.Frame ();
			} else {
				Call (line);
				EngineHost.Frame ();
			}
		}

		/// <summary>"Target.Method [args]": Target is a component type or an object name, the first
		/// match among the loaded objects, active ones first.</summary>
		static void Call (string line) {
			// The target part is lazy, so it stops at the earliest dot that still lets the rest
			// match. For example, "A.B.C 1" first tries target "A" and method "B", which fails on
			// ".C". It then backtracks to target "A.B", method "C" and arguments "1".
			Match m = Regex.Match (line, "^(.+?)\\.(\\w+)(?:\\s+(.*))?$");
			if (!m.Success) {
				Console.WriteLine ("not understood: " + line);
				return;
			}
			List<string> args = new List<string> ();
			// A quoted argument keeps its spaces, so "Player 1" in quotes becomes one argument
			// without the quotes.
			foreach (Match a in Regex.Matches (m.Groups [3].Value, "\"([^\"]*)\"|(\\S+)")) {
				args.Add (a.Groups [1].Success ? a.Groups [1].Value : a.Groups [2].Value);
			}
			object target = Find (m.Groups [1].Value);
			if (target == null) {
				Console.WriteLine ("no object or component: " + m.Groups [1].Value);
				return;
			}
			GameObject owner = target as GameObject ?? ((Component)target).gameObject;
			// A GameObject target offers every one of its components in turn, while a component
			// target offers only itself.
			object[] receivers = target is GameObject ? owner.GetComponents<Component> () : new[] { target };
			foreach (object receiver in receivers) {
				if (TryCall (receiver.GetType ().GetMethods (), receiver, null, m.Groups [2].Value, args)) {
					return;
				}
			}
			// This fallback runs only when no component method matched; the found object is passed
			// as the extension method's first argument.
			if (TryCall (typeof (ScreenPlacementExtension).GetMethods (), null, owner, m.Groups [2].Value, args)) {
				return;
			}
			Console.WriteLine ("no method " + m.Groups [2].Value + " with " + args.Count + " argument(s) on " + m.Groups [1].Value);
		}

		/// <summary>Calls the method of that name taking these arguments (after the object itself
		/// for an extension method of GameObject).</summary>
		static bool TryCall (MethodInfo[] methods, object receiver, GameObject self, string name, List<string> args) {
			// For an extension method the first parameter is the GameObject, so conversion starts
			// at parameter 1.
			int skip = self == null ? 0 : 1;
			foreach (MethodInfo method in methods) {
				ParameterInfo[] ps = method.GetParameters ();
				// The first method with a matching name and count is used, even when a later
				// overload would convert better. A conversion failure throws out to the catch in
				// Run.
				if (method.Name == name && ps.Length == args.Count + skip && (self == null || ps [0].ParameterType == typeof (GameObject))) {
					List<object> values = new List<object> ();
					if (self != null) {
						values.Add (self);
					}
					try {
						values.AddRange (Convert (ps [skip..], args));
						method.Invoke (receiver, values.ToArray ());
					} catch (TargetInvocationException e) {
						Debug.LogError (e.InnerException);
					}
					return true;
				}
			}
			return false;
		}

		static object Find (string name) {
			// The first pass skips inactive objects, so an inactive object is found only when no
			// active one matches.
			foreach (bool activeOnly in new[] { true, false }) {
				foreach (GameObject go in EngineHost.Objects) {
					if (activeOnly && !go.activeInHierarchy) {
						continue;
					}
					if (go.name == name) {
						return go;
					}
					foreach (Component c in go.GetComponents<Component> ()) {
						// Components match by their short type name, for example "MenuMain".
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
				// Enum values are parsed case-insensitively. Every other type goes through
				// ChangeType with the invariant culture, which throws InvalidCastException for
				// types that cannot be built from a string.
				values [i] = t.IsEnum ? Enum.Parse (t, args [i], true) : System.Convert.ChangeType (args [i], t, CultureInfo.InvariantCulture);
			}
			return values;
		}
	}
}
