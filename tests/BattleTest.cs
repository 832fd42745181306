using UnityEngine;

namespace Tests {
	/// <summary>
	/// A battle entered from the lobby as the player does it, with the mission panel dismissed.
	/// </summary>
	public abstract class BattleTest : GameTest {
		protected static GameController Game { get { return GameController.core; } }
		protected static BelviriaUnit Mine { get { return Game.teamB [0].curUnit; } }
		protected static BelviriaUnit Enemy { get { return Game.teamA [0].curUnit; } }

		protected void Battle (string choice = "MenuVersus.SelectUnit 0") {
			Start ();
			Type (choice, "wait 2", "Game Controller.DismissMissionPanel");
		}

		/// <summary>Runs frames until the human side holds the turn (the frame its timer starts).</summary>
		protected static void UntilHumanTurn () {
			for (int i = 0; i < 2000 && (Game.isAITurn || Game.IsChangingTurn); i++) {
				EngineHost.Frame ();
			}
		}

		protected static float HP (BelviriaUnit unit) {
			return unit.hpBar.hpBar.fillAmount;
		}
	}
}
