/*
 * Drives the lobby menus by typed command lines and checks what is shown, heard and loaded. Shown
 * finds an object with GameObject.Find. Text reads the Text component of the first active object
 * whose full parent path matches, which tells apart same-named labels in different panels. Sounds
 * and music are read through EngineHost.TakeEvents, and a test drains it first when only later
 * events matter. Scene loads are checked through the loaded level name after waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	public class LobbyTests : GameTest {
		static bool Shown (string name) {
			return GameObject.Find (name) != null;
		}

		static string Text (string path) {
			// First throws if no active object has that path, so a missing label fails the test
			// here.
			return EngineHost.Objects.First (o => o.activeInHierarchy && Path (o) == path).GetComponent<Text> ().text;
		}

		static string Path (GameObject o) {
			// Builds the path recursively from the root down, for example "Canvas/Main Menu/Gold".
			return o.transform.parent == null ? o.name : Path (o.transform.parent.gameObject) + "/" + o.name;
		}

		[Fact]
		public void L1_LobbyShowsProgressRankAndPlaysMenuMusic () {
			// Progress is saved before Start so the lobby reads it when it opens; 120 exp falls in
			// the telor-3 band.
			PlayerPrefs.SetInt ("PlayerGold", 250);
			PlayerPrefs.SetInt ("PlayerExp", 120);
			Start ();
			Assert.Equal ("250", Text ("Canvas/Main Menu/Gold"));
			Assert.Equal ("120", Text ("Canvas/Main Menu/EXP"));
			Assert.Equal ("telor-3", Get<MenuMain> ().rankIcon.sprite.name);
			Assert.Contains ("music menu-bgm at volume 1", EngineHost.TakeEvents ());
		}

		/// <summary>
		/// Each band starts at its lower bound: 49 gives telor and 50 gives telor-2. Both 800 and
		/// 1199 give telor-6, and 1200 leaves no sprite, hence the ?. null result.
		/// </summary>
		[Theory]
		[InlineData (49, "telor"), InlineData (50, "telor-2"), InlineData (199, "telor-3"), InlineData (200, "telor-4")]
		[InlineData (799, "telor-5"), InlineData (800, "telor-6"), InlineData (1199, "telor-6"), InlineData (1200, null)]
		public void RankIconBands (int exp, string icon) {
			PlayerPrefs.SetInt ("PlayerExp", exp);
			Start ();
			Assert.Equal (icon, Get<MenuMain> ().rankIcon.sprite?.name);
		}

		[Fact]
		public void L2_MenusChangeAndEscapeReturnsToMain () {
			Start ();
			EngineHost.TakeEvents ();
			// Menu 4 replaces the main menu with the equipment menu and plays button-ok. Escape
			// goes back to main without the exit dialog.
			Type ("FrontMenuController.ChangeMenu 4");
			Assert.True (Shown ("Equipment Menu"));
			Assert.False (Shown ("Main Menu"));
			Assert.Contains ("sound button-ok at volume 1", EngineHost.TakeEvents ());
			Type ("key Escape");
			Assert.True (Shown ("Main Menu"));
			Assert.False (Shown ("Equipment Menu"));
			Assert.False (Shown ("AndroidDialog"));
			// Menu 5 opens nothing: the main menu stays and no character view appears.
			Type ("FrontMenuController.ChangeMenu 5");
			Assert.False (Shown ("Character View"));
			Assert.True (Shown ("Main Menu"));
			// With activateButtons off, ChangeMenu neither opens a menu nor plays a sound.
			Get<FrontMenuController> ().activateButtons = false;
			EngineHost.TakeEvents ();
			Type ("FrontMenuController.ChangeMenu 6");
			Assert.False (Shown ("Achievement Menu"));
			Assert.Empty (EngineHost.TakeEvents ());
		}

		[Fact]
		public void L3_TabsPutTheChosenTabOnTop () {
			Start ();
			Type ("FrontMenuController.ChangeMenu 4", "MenuEquipment.OnCategoryButtonTriggered 2");
			Transform tabs = GameObject.Find ("Equipment Menu").transform.GetChild (0);
			// Tabs keep their scene order until Activate, which reverses them so that the chosen
			// tab 2 comes first.
			Assert.Equal (new[] { "Tab 0", "Tab 1", "Tab 2" }, Enumerable.Range (0, 3).Select (i => tabs.GetChild (i).name));
			Type ("MenuEquipment.Activate");
			Assert.Equal (new[] { "Tab 2", "Tab 1", "Tab 0" }, Enumerable.Range (0, 3).Select (i => tabs.GetChild (i).name));
			EngineHost.TakeEvents ();
			// Buying here only plays the ok sound.
			Type ("MenuShop.OnBuyTriggered");
			Assert.Equal (new[] { "sound button-ok at volume 1" }, EngineHost.TakeEvents ());
		}

		[Fact]
		public void L4_VersusAgainstComputerLoadsThePickedUnit () {
			Start ();
			// Escape after OnVSAI backs out of that choice, and OnPvP then brings up unit select
			// within the versus menu.
			Type ("FrontMenuController.OnVersus", "MenuVersus.OnVSAI", "key Escape", "MenuVersus.OnPvP");
			Assert.True (Shown ("Unit Select"));
			Assert.True (Shown ("Versus Menu"));
			// The load happens 2 s after the pick: at 1.9 s the lobby is still loaded, and at 2.0
			// s GamePlay is. The pick is saved as SelectedUnit.
			Type ("MenuVersus.SelectUnit 1", "wait 1.9");
			Assert.Equal ("Lobby", Application.loadedLevelName);
			Type ("wait 0.1");
			Assert.Equal ("GamePlay", Application.loadedLevelName);
			Assert.Equal (1, PlayerPrefs.GetInt ("SelectedUnit"));
			Assert.Equal ("Blue Cannon", GameController.core.teamB [0].curUnit.name);
		}

		[Fact]
		public void VersusBackClosesItBeforeAChoiceAndPvPLoads () {
			Start ();
			// Escape before any choice closes the versus menu with no exit dialog.
			Type ("FrontMenuController.OnVersus", "key Escape");
			Assert.False (Shown ("Versus Menu"));
			Assert.False (Shown ("AndroidDialog"));
			Type ("FrontMenuController.OnVersus", "MenuVersus.OnPvP", "wait 2");
			Assert.Equal ("GamePlayPVP", Application.loadedLevelName);
		}

		[Fact]
		public void L5_MatchmakingAnimatesTimesAndLoadsTheMatch () {
			Start ();
			// The "Finding Match" label gains a dot every 0.2 s, and the timer shows elapsed
			// seconds as mm:ss.
			Type ("MenuMatchMaking.Activate");
			Assert.Equal ("Finding Match", Text ("Canvas/Match Making/Finding"));
			Type ("wait 0.2");
			Assert.Equal ("Finding Match.", Text ("Canvas/Match Making/Finding"));
			Type ("wait 4.8");
			Assert.Equal ("00:05", Text ("Canvas/Match Making/Timer"));
			// 0.2 + 4.8 + 7.86 = 12.86 s is still the lobby; at 13.0 s the match scene has loaded.
			Type ("wait 7.86");
			Assert.Equal ("Lobby", Application.loadedLevelName);
			Type ("wait 0.14");
			Assert.Equal ("GamePlay", Application.loadedLevelName);
		}

		[Fact]
		public void MatchmakingBackHidesOnlyItAndCancelsTheLoad () {
			Start ();
			// Escape at 3 s hides only the matchmaking panel, and by 15 s, past the 13 s load
			// point, the lobby is still loaded.
			Type ("MenuMatchMaking.Activate", "wait 3", "key Escape");
			Assert.False (Shown ("Match Making"));
			Assert.True (Shown ("Main Menu"));
			Type ("wait 12");
			Assert.Equal ("Lobby", Application.loadedLevelName);
		}

		[Fact]
		public void L6_QuestLoadsItsBattle () {
			Start ();
			// Quest 3 loads its own scene, and the mission panel is shown because nothing
			// dismisses it.
			Type ("FrontMenuController.ChangeMenu 1", "MenuQuest.OnQuest 3", "wait 2");
			Assert.Equal ("Quest3", Application.loadedLevelName);
			Assert.NotNull (GameController.core.missionPanel);
			Assert.True (Shown ("Mission Panel"));
		}

		[Fact]
		public void L7_ExitAsksAndQuitsOnYes () {
			Start ();
			// Escape on the main menu asks before exiting, and answering NO closes the dialog
			// without quitting.
			Type ("key Escape");
			Assert.Equal ("Are you sure you want to Exit?", Text ("AndroidDialog/Message"));
			Type ("AndroidDialog.Answer NO");
			Assert.False (Shown ("AndroidDialog"));
			Assert.False (EngineHost.QuitRequested);
			// OnExit shows its quoted text in the notification panel, and DismissNotification
			// hides the panel.
			Type ("FrontMenuController.OnExit Leave \"Really leave?\"");
			Assert.Equal ("Really leave?", Text ("Canvas/Notification Panel/Content"));
			Type ("FrontMenuController.DismissNotification");
			Assert.False (Shown ("Notification Panel"));
			Type ("key Escape", "AndroidDialog.Answer YES");
			Assert.True (EngineHost.QuitRequested);
		}

		[Fact]
		public void L8_VolumesMuteAndRestore () {
			Start ();
			BelviriaResource sound = BelviriaResource.instance;
			// Muting zeroes the effects volume, so the next button sound plays at volume 0.
			Type ("BelviriaResource.SetSfxVolume 0.3", "BelviriaResource.SetBGMVolume 0.6", "BelviriaResource.MuteAllSound");
			Assert.Equal (0, sound.sfxAudioSource.volume);
			EngineHost.TakeEvents ();
			Type ("FrontMenuController.OnVersus");
			Assert.Equal (new[] { "sound button-ok at volume 0" }, EngineHost.TakeEvents ());
			// Unmuting restores the set volumes, 0.3 and 0.6, while MuteBGM true still keeps music
			// at 0 until it is turned off.
			Type ("BelviriaResource.UnMuteAllSound", "BelviriaResource.MuteBGM true", "BelviriaResource.MuteSFX false");
			Assert.Equal (0, sound.bgmAudioSource.volume);
			Assert.Equal (0.3f, sound.sfxAudioSource.volume);
			Type ("BelviriaResource.MuteBGM false");
			Assert.Equal (0.6f, sound.bgmAudioSource.volume);
			EngineHost.TakeEvents ();
			// PlayBGM with gameBGM gives no music event here, while healSfx plays at the restored
			// 0.6.
			sound.PlayBGM (sound.gameBGM);
			Assert.Empty (EngineHost.TakeEvents ());
			sound.PlayBGM (sound.healSfx);
			Assert.Equal (new[] { "music heal at volume 0.6" }, EngineHost.TakeEvents ());
		}

		[Fact]
		public void L9_InterstitialShowsAfterFiveSecondsAndWaitingPanelUntilClosed () {
			Start ();
			// The lobby interstitial appears exactly 5 s after start and is gone a second later.
			Type ("wait 4.9");
			Assert.False (Shown ("Interstitial Ad"));
			Type ("wait 0.1");
			Assert.True (Shown ("Interstitial Ad"));
			Type ("wait 1");
			Assert.False (Shown ("Interstitial Ad"));
			// The in-game variant shows a waiting panel for one second.
			Type ("AdsScript.ShowInterstitialInGamePlay");
			Assert.True (Shown ("Ads Waiting Panel"));
			Type ("wait 1");
			Assert.False (Shown ("Ads Waiting Panel"));
		}

		[Fact]
		public void InterstitialRetriesEveryFiveSecondsUntilLoaded () {
			Start ();
			// After ShowInterstitial at 5.5 s, no ad is shown at 4.9 s more; it appears by 5.1 s,
			// on the next five-second retry.
			Type ("wait 5.5", "AdsScript.ShowInterstitial", "wait 4.9");
			Assert.False (Shown ("Interstitial Ad"));
			Type ("wait 0.2");
			Assert.True (Shown ("Interstitial Ad"));
		}
	}
}
