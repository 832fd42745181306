using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests {
	public class BattleEndTests : BattleTest {
		[Fact]
		public void B10_VictorySavesRewardsShowsTheAdAndOKReturnsToTheLobby () {
			Battle ();
			// After the enemy is put at (4, -15) and 0.1 s of game time passes, the battle is
			// already won. The panel reads 100 gold and 50 exp, and both are saved by then.
			Enemy.transform.position = new Vector3 (4, -15, 0);
			Type ("wait 0.1");
			Assert.Equal ("Victory", Game.resultTitle.text);
			Assert.Equal ("Player Win !!", Game.resultDesc.text);
			Assert.Equal ("100 Gold Acquired", Game.rewardLabel.text);
			Assert.Equal ("50 Exp Acquired", Game.expLabel.text);
			Assert.Equal (100, PlayerPrefs.GetInt ("PlayerGold"));
			Assert.Equal (50, PlayerData.getSharedInstance ().playerExp);
			Assert.NotNull (GameObject.Find ("Interstitial Ad"));
			// OK does not leave at once. The level is still GamePlay after 3.9 s and is the Lobby
			// 0.1 s later, so the switch comes between 3.9 and 4 s after OK.
			Type ("Game Controller.OK", "wait 3.9");
			Assert.Equal ("GamePlay", Application.loadedLevelName);
			Type ("wait 0.1");
			Assert.Equal ("Lobby", Application.loadedLevelName);
			// The lobby reads the saved gold back as the text "100" and shows a rank icon whose
			// sprite is named telor-2.
			Assert.Equal ("100", Get<MenuMain> ().goldText.text);
			Assert.Equal ("telor-2", Get<MenuMain> ().rankIcon.sprite.name);
		}

		[Fact]
		public void DefeatAndTieSaveNothing () {
			Battle ();
			// 200 damage to the player's side ends the battle as lost. The later 200 on the enemy,
			// which the test name treats as a tie, still leaves the Failed title and no gold in
			// prefs or PlayerData.
			Mine.GetDamage (200, false);
			Assert.Equal ("Failed", Game.resultTitle.text);
			Assert.Equal ("Player Lose the Match..", Game.resultDesc.text);
			Assert.Equal ("", Game.rewardLabel.text);
			Enemy.GetDamage (200, false);
			Assert.Equal ("Failed", Game.resultTitle.text);
			Assert.Equal (0, PlayerPrefs.GetInt ("PlayerGold"));
			Assert.Equal (0, PlayerData.getSharedInstance ().playerGold);
		}

		[Fact]
		public void PlayAgainReloadsTheSameBattle () {
			Start ();
			// The mission panel is dismissed here, so finding it shown again after PlayAgain
			// points to a fresh load of Quest2.
			Type ("MenuQuest.OnQuest 2", "wait 2", "Game Controller.DismissMissionPanel");
			// This is held so the NotSame check below proves that PlayAgain brought a new
			// GameController rather than reusing this one.
			GameController first = Game;
			Mine.GetDamage (200, false);
			Type ("Game Controller.PlayAgain", "wait 2");
			Assert.Equal ("Quest2", Application.loadedLevelName);
			Assert.NotSame (first, Game);
			Assert.True (Game.missionPanel.activeSelf);
		}

		[Fact]
		public void B11_EscapeOffersToLeaveTheBattle () {
			Battle ();
			Type ("key Escape");
			Assert.Equal ("End Battle", Game.notificationTitle.text);
			Assert.Equal ("Are you sure ?", Game.notificationContent.text);
			// Dismissing the notification keeps the battle running. A second Escape followed by
			// TryToBackToLobby then reaches the Lobby within 2 s.
			Type ("Game Controller.DismissNotification");
			Assert.False (Game.notificationPanel.activeSelf);
			Assert.True (Game.IsGameStarted);
			Type ("key Escape", "Game Controller.TryToBackToLobby", "wait 2");
			Assert.Equal ("Lobby", Application.loadedLevelName);
		}

		[Fact]
		public void B12_CameraFollowsPansOnAHeldDragAndStaysInBounds () {
			Battle ();
			Type ("wait 2");
			Transform cam = Camera.main.transform;
			// After 2 s the camera's x matches the enemy's x when both are rounded to one decimal
			// place.
			Assert.Equal (Enemy.transform.position.x, cam.position.x, 1);
			Type ("touch began 500 300", "touch moved 510 310", "wait 0.3");
			Assert.True (Game.gbCamera.IsMovingByPointers);
			Vector3 start = cam.position;
			// The finger moves 30 px left (510 to 480) and the camera moves 4 units right, so the
			// pan runs against the drag.
			Type ("touch moved 480 300");
			Assert.Equal (start.x + 4, cam.position.x, 2);
			// A 220 px drag right would push the camera well past the left edge, but it stops at x
			// = -10, the bound checked here.
			Type ("touch moved 700 290");
			Assert.Equal (-10, cam.position.x, 2);
			Type ("touch ended 700 290", "wait 3");
			Assert.False (Game.gbCamera.IsMovingByPointers);
			// Once the touch ends, the camera returns to following the enemy within 3 s, checked
			// to whole units.
			Assert.Equal (Enemy.transform.position.x, cam.position.x, 0);
		}

		[Fact]
		public void B13_TwoHumanSidesTakeTurnsInPvP () {
			Battle ("MenuVersus.OnPvP");
			Assert.Null (Get<ComputerAI> ());
			BelviriaPlayer first = Game.curActivePlayer;
			Assert.False (Game.restrictInput.activeSelf);
			Type ("GameController.ChargePower", "wait 0.5", "GameController.ReleaseShoot");
			// Frames are stepped until the active player changes. The cap of 1000 frames, or 20 s
			// at 0.02 s each, ends the loop if the shot never passes the turn.
			for (int i = 0; i < 1000 && Game.curActivePlayer == first; i++) {
				EngineHost.Frame ();
			}
			Assert.NotSame (first, Game.curActivePlayer);
			Assert.False (Game.curActivePlayer.isAI);
			Assert.False (Game.restrictInput.activeSelf);
			// The first entry of turnLists names the side that now has the turn.
			Assert.Equal (Game.curActivePlayer.connectionUserName, Game.turnLists [0].name.text);
		}

		[Fact]
		public void D2_ProgressWonIsReadBackAtTheNextStart () {
			Battle ();
			Enemy.GetDamage (200, false);
			// After the host is reset and the game started again, 100 gold and 50 exp still show,
			// read back from what the win stored.
			EngineHost.Reset ();
			Start ();
			Assert.Equal (100, PlayerData.getSharedInstance ().playerGold);
			Assert.Equal ("50", Get<MenuMain> ().expText.text);
		}
	}
}
