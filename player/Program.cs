using System;
using UnityEngine;

namespace Player {
	/// <summary>
	/// The start: boots the game at the lobby, then reads typed lines from standard input and after
	/// each prints what changed on screen.
	/// </summary>
	public static class Program {
		public static void Main () {
			Boot.Start ();
			ScreenPrinter printer = new ScreenPrinter ();
			Show (printer);
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine ()) != null) {
				if (line.Trim ().Length == 0) {
					continue;
				}
				Console.WriteLine ("> " + line.Trim ());
				if (!Commands.Run (line)) {
					break;
				}
				Show (printer);
			}
			if (EngineHost.QuitRequested) {
				Console.WriteLine ("the game quit");
			}
		}

		static void Show (ScreenPrinter printer) {
			foreach (string change in printer.Changes ()) {
				Console.WriteLine ("  " + change);
			}
		}
	}
}
