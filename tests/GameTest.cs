using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests {
	/// <summary>
	/// Each test starts the game as the player does (boot, then the lobby), with its own saved
	/// progress and a fixed random seed, and feeds it typed lines.
	/// </summary>
	public abstract class GameTest : IDisposable {
		readonly string prefs = Path.GetTempFileName ();

		protected GameTest () {
			EngineHost.Reset ();
			EngineHost.PrefsFile = prefs;
			UnityEngine.Random.InitState (7);
		}

		protected void Start () {
			Boot.Start ();
		}

		protected static void Type (params string[] lines) {
			foreach (string line in lines) {
				Commands.Run (line);
			}
		}

		protected static T Get<T> () where T : UnityEngine.Object {
			return UnityEngine.Object.FindObjectOfType<T> ();
		}

		protected static GameObject Named (string name) {
			foreach (GameObject go in EngineHost.Objects) {
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}

		public void Dispose () {
			EngineHost.Reset ();
			File.Delete (prefs);
		}
	}
}
