using System;
using System.Text.RegularExpressions;

namespace Player {
	/// <summary>
	/// The scenes of the build, by name, as the engine asks for them when a level loads.
	/// </summary>
	public static class Scenes {
		public static Action Find (string name) {
			if (name == "Lobby") {
				return LobbyScene.Build;
			}
			if (name == "GamePlay" || Regex.IsMatch (name, "^Quest[0-9]+$")) {
				return () => BattleScene.Build (false);
			}
			if (name == "GamePlayPVP") {
				return () => BattleScene.Build (true);
			}
			return null;
		}
	}
}
