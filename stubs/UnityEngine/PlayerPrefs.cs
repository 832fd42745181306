// Stand-in for the Unity engine (see README): saved numbers, kept in a plain "key=value" file.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, int> Read () {
			Dictionary<string, int> values = new Dictionary<string, int> ();
			if (File.Exists (EngineHost.prefsFile)) {
				foreach (string line in File.ReadAllLines (EngineHost.prefsFile)) {
					int eq = line.LastIndexOf ('=');
					if (eq > 0 && int.TryParse (line.Substring (eq + 1), out int value)) {
						values [line.Substring (0, eq)] = value;
					}
				}
			}
			return values;
		}

		public static int GetInt (string key) {
			return Read ().TryGetValue (key, out int value) ? value : 0;
		}

		/// <summary>
		/// The file is written at once. Unity keeps changes in memory until Save or a normal quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Dictionary<string, int> values = Read ();
			values [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values) {
				lines.Add (pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines (EngineHost.prefsFile, lines);
		}
	}
}
