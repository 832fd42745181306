/*
 * Starts the program: it makes Scenes.Find the engine's scene builder, builds the objects that
 * live for the whole run, and runs a frame. It then loads the lobby and runs one more frame. The
 * builder is installed first so that loading "Lobby" can be resolved to LobbyScene.Build.
 */
using UnityEngine;

namespace Player {
	/// <summary>
	/// The first scene: the objects that live for the whole run, then the lobby.
	/// </summary>
	public static class Boot {
		public static void Start () {
			EngineHost.SceneBuilder = Scenes.Find;
			EngineHost.Build (BuildPersistent);
			EngineHost.Frame ();
			EngineHost.LoadLevel ("Lobby");
			EngineHost.Frame ();
		}

		static void BuildPersistent () {
			GameObject root = new GameObject ("Root");
			root.AddComponent<BelviriaRootController> ();
			BelviriaResource resource = root.AddComponent<BelviriaResource> ();
			// The root controller, resources and player data share one object named Root.
			root.AddComponent<PlayerData> ();
			resource.bgmAudioSource = Kit.Add<AudioSource> ("BGM", root.transform);
			resource.sfxAudioSource = Kit.Add<AudioSource> ("SFX", root.transform);
			resource.gameBGM = Kit.Clip ("menu-bgm");
			resource.buttonSfxClick = Kit.Clip ("button-ok");
			resource.buttonSfxBack = Kit.Clip ("button-back");
			resource.scoreSfx = Kit.Clip ("score");
			resource.fanfareSfx = Kit.Clip ("fanfare");
			resource.timesUpSfx = Kit.Clip ("times-up");
			resource.showDialogSfx = Kit.Clip ("dialog");
			resource.jumpSfx = Kit.Clip ("jump");
			resource.healSfx = Kit.Clip ("heal");
			// The item templates go in an inactive holder under Root, so they stay inactive and
			// live as long as Root.
			Transform prefabs = Kit.Prefabs (root.transform);
			// One item template per id; each template's object name and id field are the same
			// string.
			string[] ids = { "heal", "dual", "bunge" };
			resource.gameItems = new BelviriaItem[ids.Length];
			for (int i = 0; i < ids.Length; i++) {
				resource.gameItems [i] = Kit.Panel (ids [i], prefabs).AddComponent<BelviriaItem> ();
				resource.gameItems [i].id = ids [i];
			}

			// The ads object is a separate root, not a child of Root.
			AdsScript ads = new GameObject ("AdsObject").AddComponent<AdsScript> ();
			ads.adsWaitingPanel = Kit.Panel ("Ads Waiting Panel", ads.transform, false);
		}
	}
}
