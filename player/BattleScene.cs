/*
 * Builds the battle scene entirely in code: a camera, the "Game" spawn pool, an inactive prefab
 * holder with the templates, a GameController with its map, containers and canvas UI, then the two
 * sides with their units and projectiles. Build fills the fields of GameResource and
 * GameController, and each helper builds one piece and returns it for Build to store. The pvp flag
 * sets the side names, whether a side may pick between units, and whether the right side gets a
 * ComputerAI. The unit and player containers must be set on the controller before Side runs,
 * because Side and Unit parent their objects under them.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
	/// <summary>
	/// A battle (GamePlay, Quest&lt;n&gt;, GamePlayPVP): team B is the human side on the left, team A
	/// on the right is the computer, or a second human in PvP. Units stand on the map's ground
	/// (top at y 0), facing each other.
	/// </summary>
	public static class BattleScene {
		public static void Build (bool pvp) {
			BelviriaGBCamera gbCamera = Kit.MainCamera (0, 2).gameObject.AddComponent<BelviriaGBCamera> ();
			gbCamera.cameraBound = new Rect (-10, -2, 10, 8);
			// The pool name must stay "Game": BelviriaEffect despawns explosions through
			// PoolManager.Pools["Game"].
			Kit.Add<SpawnPool> ("Game Pool", null).poolName = "Game";
			// Everything built under this holder is a template that stays inactive; the HP bar,
			// damage popup, map, bullets and explosion all go here.
			Transform prefabs = Kit.Prefabs ();

			// The AudioSource sits on the same object as GameResource.
			GameResource resource = Kit.Make ("Game Resource", null, 0, 0, typeof (GameResource), typeof (AudioSource)).GetComponent<GameResource> ();
			resource.gameplayBGM = new AudioClip[] { Kit.Clip ("battle-bgm-1"), Kit.Clip ("battle-bgm-2") };
			// The HP bar template is built once here; HPBar fills in its background, bar, name and
			// fuel pieces.
			resource.hpBar = HPBar (prefabs);
			resource.damageUI = Kit.Panel ("Damage", prefabs).AddComponent<Damage> ();
			resource.damageUI.label = Kit.Label ("Label", resource.damageUI.transform);

			GameController gc = Kit.Add<GameController> ("Game Controller", null);
			gc.maps = new GameMap[] { Map (prefabs) };
			gc.healEffectGO = Kit.Make ("Heal Effect", prefabs);
			Kit.Sprite (gc.healEffectGO, 1, 1);
			gc.beepTimer = Kit.Clip ("beep");
			gc.nextTurnSfx = Kit.Clip ("next-turn");
			// The rewards are fixed here at 100 gold and 50 EXP for every battle this method
			// builds.
			gc.goldRewards = 100;
			gc.expRewards = 50;
			// These three containers are scene roots; Side and Unit put their objects under the
			// player and unit containers, so both must be set before Side is called.
			gc.mapContainer = Kit.Make ("Map Container", null).transform;
			gc.unitContainer = Kit.Make ("Units", null).transform;
			gc.playerContainer = Kit.Make ("Players", null).transform;
			gc.gbCamera = gbCamera;
			gc.turnIndicator = Kit.Add<BelviriaTurnIndicator> ("Turn Indicator", null);
			Kit.Sprite (gc.turnIndicator.gameObject, 0.5f, 0.5f);

			// Every in-battle UI panel is a child of this canvas, and the CanvasGroup added below
			// sits on it.
			Transform canvas = Kit.Panel ("Canvas", null).transform;
			gc.itemContainer = Kit.Panel ("Items", canvas).transform;
			// Three item slots, 100 UI units apart, centred on x 0.
			gc.itemPositions = new Vector2[] { new Vector2 (-100, 0), new Vector2 (0, 0), new Vector2 (100, 0) };
			gc.windMgr = Kit.Panel ("Wind", canvas).AddComponent<BelviriaWindMgr> ();
			gc.windMgr.windBG = Kit.Picture ("BG", gc.windMgr.transform);
			gc.windMgr.windLabel = Kit.Label ("Power", gc.windMgr.transform);
			gc.windMgr.windArrow = Kit.Panel ("Arrow", gc.windMgr.transform);
			gc.timerUI = Kit.Panel ("Timer", canvas);
			gc.timerText = Kit.Label ("Time", gc.timerUI.transform);
			gc.angleControlUI = Kit.Panel ("Angle Control", canvas);
			gc.angleSlider = Kit.Panel ("Angle Slider", gc.angleControlUI.transform).AddComponent<Slider> ();
			gc.movementControlUI = Kit.Panel ("Movement Control", canvas);
			gc.shootBarUI = Kit.Panel ("Shoot Bar UI", canvas);
			gc.shootBarUI.AddComponent<UnitShootBar> ();
			// Both bars start with fill 0, so they are empty until the game fills them.
			gc.shootBar = Kit.Picture ("Shoot Bar", gc.shootBarUI.transform, 0);
			gc.historyBarObj = Kit.Picture ("History Bar", gc.shootBarUI.transform, 0).gameObject;
			gc.GameControlUICanvasGroup = canvas.gameObject.AddComponent<CanvasGroup> ();
			gc.shootModeImage = Kit.Picture ("Shoot Mode", canvas);
			// These sprites carry only a name; the shoot-mode image starts with the normal one.
			gc.normalShootSprite = new Sprite { name = "normal-shot" };
			gc.specialShootSprite = new Sprite { name = "special-shot" };
			gc.shootModeImage.sprite = gc.normalShootSprite;
			// One turn row per player, matching the two players made below.
			gc.turnLists = new GamePlayerTurnList[] { TurnRow ("Turn 1", canvas), TurnRow ("Turn 2", canvas) };
			gc.debugText = Kit.Label ("Debug", canvas);
			// The last four panels are created inactive and stay hidden until the game turns them
			// on.
			gc.restrictInput = Kit.Panel ("Restrict Input", canvas, false);
			gc.missionPanel = Kit.Panel ("Mission Panel", canvas, false);
			gc.missionTitle = Kit.Label ("Title", gc.missionPanel.transform);
			gc.missionDescription = Kit.Label ("Description", gc.missionPanel.transform);
			gc.missionResultPanel = Kit.Panel ("Mission Result Panel", canvas, false);
			gc.resultTitle = Kit.Label ("Title", gc.missionResultPanel.transform);
			gc.resultDesc = Kit.Label ("Description", gc.missionResultPanel.transform);
			gc.rewardLabel = Kit.Label ("Reward", gc.missionResultPanel.transform);
			gc.expLabel = Kit.Label ("EXP", gc.missionResultPanel.transform);
			gc.notificationPanel = Kit.Panel ("Notification Panel", canvas, false);
			gc.notificationTitle = Kit.Label ("Title", gc.notificationPanel.transform);
			gc.notificationContent = Kit.Label ("Content", gc.notificationPanel.transform);

			// Damage 30 for the normal bullet and 45 for the special one; both sides share these
			// two templates.
			Transform bullet = Bullet ("Bullet", prefabs, 30);
			Transform special = Bullet ("Special Bullet", prefabs, 45);
			// The human stands at x -4 facing right (1) and the enemy at x 4 facing left (-1), the
			// same x values as the map's spawn points. selects is !pvp for both sides: against the
			// computer each side gets a tank and a cannon, while in PvP each gets only a tank and
			// no unit choice.
			BelviriaPlayer human = Side ("Player B", gc, -4, 1, bullet, special, pvp ? "Player 1" : "Player", !pvp);
			BelviriaPlayer enemy = Side ("Player A", gc, 4, -1, bullet, special, pvp ? "Player 2" : "Computer", !pvp);
			// Only outside PvP does the right side get an AI, and the AI is given a link back to
			// its own player.
			if (!pvp) {
				enemy.isAI = true;
				enemy.ai = enemy.gameObject.AddComponent<ComputerAI> ();
				enemy.ai.thisAIPlayer = enemy;
			}
			// Team A is the right side and team B the left; allPlayers lists the right side first.
			gc.teamA = new BelviriaPlayer[] { enemy };
			gc.teamB = new BelviriaPlayer[] { human };
			gc.allPlayers = new BelviriaPlayer[] { enemy, human };
		}

		/// <summary>
		/// The HP bar template: background, bar, unit name and a fuel panel holding its own bar.
		/// </summary>
		static UnitHPBar HPBar (Transform prefabs) {
			UnitHPBar bar = Kit.Panel ("HP Bar", prefabs).AddComponent<UnitHPBar> ();
			bar.hpBG = Kit.Picture ("HP BG", bar.transform);
			bar.hpBar = Kit.Picture ("HP", bar.transform);
			bar.unitName = Kit.Label ("Name", bar.transform);
			bar.fuelUI = Kit.Panel ("Fuel", bar.transform);
			bar.fuelBar = Kit.Picture ("Fuel Bar", bar.fuelUI.transform);
			return bar;
		}

		/// <summary>
		/// The ground is centred at y -2 and is 4 high, so its top is at y 0, where units stand. It
		/// is 40 wide, so it spans x -20 to 20, and both spawn points at x ±4 lie on it.
		/// </summary>
		static GameMap Map (Transform prefabs) {
			GameMap map = Kit.Add<GameMap> ("Map", prefabs);
			GameObject ground = Kit.Make ("Ground", map.transform, 0, -2);
			ground.tag = "Ground";
			// The tag and layer both use the name "Ground", and the collider added below gives it
			// a solid surface.
			ground.layer = LayerMask.NameToLayer ("Ground");
			Kit.Box (ground, 40, 4);
			Kit.Sprite (ground, 40, 4);
			map.spawnPoints = new SpawnPoint[] { Kit.Add<SpawnPoint> ("Spawn Left", map.transform, -4, 0), Kit.Add<SpawnPoint> ("Spawn Right", map.transform, 4, 0) };
			return map;
		}

		/// <summary>
		/// One turn-list row: a highlight image, a name label and a delay label.
		/// </summary>
		static GamePlayerTurnList TurnRow (string name, Transform canvas) {
			GamePlayerTurnList row = Kit.Panel (name, canvas).AddComponent<GamePlayerTurnList> ();
			row.highlight = Kit.Picture ("Highlight", row.transform);
			row.name = Kit.Label ("Name", row.transform);
			row.delay = Kit.Label ("Delay", row.transform);
			return row;
		}

		/// <summary>
		/// A bullet template with a trigger collider, a sprite and a Rigidbody2D. Its explosion
		/// effect is a separate template under the same holder, which BelviriaEffect returns to the
		/// pool after its lifetime. The method returns the transform because projectiles keep their
		/// bullets as transforms.
		/// </summary>
		static Transform Bullet (string name, Transform prefabs, int damage) {
			BelviriaBullet bullet = Kit.Add<BelviriaBullet> (name, prefabs);
			bullet.damage = damage;
			// The last argument makes the collider a trigger, and the offset of 0 keeps it centred
			// on the bullet.
			Kit.Box (bullet.gameObject, 0.3f, 0.3f, 0, true);
			Kit.Sprite (bullet.gameObject, 0.3f, 0.3f);
			bullet.gameObject.AddComponent<Rigidbody2D> ();
			bullet.explosionSfx = Kit.Clip ("explosion");
			bullet.explosionEffect = Kit.Add<BelviriaEffect> ("Explosion", prefabs);
			Kit.Sprite (bullet.explosionEffect.gameObject, 1.2f, 1.2f);
			return bullet.transform;
		}

		/// <summary>One side: its player object and two units to choose from, at x facing the enemy.</summary>
		static BelviriaPlayer Side (string name, GameController gc, float x, int facing, Transform bullet, Transform special, string userName, bool selects) {
			// The player object goes under the controller's player container, so
			// gc.playerContainer must already be set.
			BelviriaPlayer player = Kit.Add<BelviriaPlayer> (name, gc.playerContainer);
			player.connectionUserName = userName;
			// The user ID is the object name, so it is "Player A" or "Player B" whatever the
			// display name is.
			player.connectionUserID = name;
			player.isAbleToSelectUnit = selects;
			// A positive facing gives "Blue", so the left side gets Blue units and the right side
			// Red ones.
			string side = facing > 0 ? "Blue" : "Red";
			player.unitCollection = selects
				? new BelviriaUnit[] { Unit (side + " Tank", gc, x, facing, bullet, special), Unit (side + " Cannon", gc, x, facing, bullet, special) }
				: new BelviriaUnit[] { Unit (side + " Tank", gc, x, facing, bullet, special) };
			// The collection always holds at least one unit, so index 0 is valid and the first
			// unit starts as the current one.
			player.curUnit = player.unitCollection [0];
			return player;
		}

		/// <summary>
		/// A unit stands at (x, 0) under the unit container, on the ground's top edge.
		/// </summary>
		static BelviriaUnit Unit (string name, GameController gc, float x, int facing, Transform bullet, Transform special) {
			BelviriaUnit unit = Kit.Add<BelviriaUnit> (name, gc.unitContainer, x, 0);
			// A facing of -1 mirrors the unit in x. This also mirrors every child offset below, so
			// the wall sensor and obstacle sight point toward the enemy on either side.
			unit.transform.localScale = new Vector3 (facing, 1, 1);
			unit.MaxHP = 100;
			unit.animator = unit.gameObject.AddComponent<Animator> ();
			// The box is 1 by 0.8 and shifted up by 0.4, so its bottom edge rests at the unit's
			// origin, on the ground.
			Kit.Box (unit.gameObject, 1, 0.8f, 0.4f);
			Kit.Sprite (unit.gameObject, 1, 0.8f);
			// The body target is at the box centre, 0.4 up. The ground sensor is 0.3 below the
			// feet, and the wall sensor is 0.8 ahead, past the box's front edge at 0.5.
			unit.colTarget = Kit.Make ("Body", unit.transform, 0, 0.4f).transform;
			unit.groundSensor = Kit.Make ("Ground Sensor", unit.transform, 0, -0.3f).transform;
			unit.wallSensor = Kit.Make ("Wall Sensor", unit.transform, 0.8f, 0.4f).transform;
			// The foot sensors are stored as GameObjects, not transforms, placed 0.4 ahead and 0.4
			// behind.
			unit.footFrontSensor = Kit.Make ("Front Foot", unit.transform, 0.4f, 0.5f);
			unit.footBackSensor = Kit.Make ("Back Foot", unit.transform, -0.4f, 0.5f);
			// Panels are made with a RectTransform, so this cast yields a non-null RectTransform.
			unit.playerSight = Kit.Panel ("Player Sight", unit.transform).transform as RectTransform;
			unit.playerSight.localPosition = new Vector3 (0, 1.2f, 0);
			unit.obstacleSight = Kit.Panel ("Obstacle Sight", unit.transform).transform as RectTransform;
			unit.obstacleSight.localPosition = new Vector3 (0.3f, 1.2f, 0);

			// The angle bar keeps a link back to its unit. Its pointer sits 1 unit along the
			// arrow, so it moves with the arrow.
			UnitAngleBar angleBar = Kit.Panel ("Angle Bar", unit.transform).AddComponent<UnitAngleBar> ();
			angleBar.owner = unit;
			angleBar.angleArea = Kit.Picture ("Area", angleBar.transform);
			angleBar.angleText = Kit.Label ("Angle", angleBar.transform);
			angleBar.angleArrow = Kit.Picture ("Arrow", angleBar.transform);
			angleBar.anglePointer = Kit.Make ("Pointer", angleBar.angleArrow.transform, 1, 0).transform;
			unit.angleBar = angleBar;

			// 0 special, 1 normal, 2 dual, 3 bunge, 4 dual special, 5 bunge special.
			unit.projectiles = new BelviriaProjectile[] {
				Projectile (unit, "Special Shot", special, 1, 0),
				Projectile (unit, "Normal Shot", bullet, 1, 0),
				Projectile (unit, "Dual Shot", bullet, 2, 0),
				Projectile (unit, "Bunge Shot", bullet, 3, 0.3f),
				Projectile (unit, "Dual Special Shot", special, 2, 0),
				Projectile (unit, "Bunge Special Shot", special, 3, 0.3f)
			};
			// Each unit gets all six projectile kinds, whichever side it belongs to.
			return unit;
		}

		/// <summary>
		/// Each projectile sits 0.4 up, at the body centre. spawnAmount takes 1, 2 or 3 from the
		/// table above, there is 0.2 s between spawns, and only the bunge kinds get a spawnRadius
		/// of 0.3.
		/// </summary>
		static BelviriaProjectile Projectile (BelviriaUnit unit, string name, Transform bullet, int amount, float radius) {
			BelviriaProjectile projectile = Kit.Add<BelviriaProjectile> (name, unit.transform, 0, 0.4f);
			projectile.bullets.Add (bullet);
			projectile.hasRigidbody2D = true;
			projectile.spawnAmount = amount;
			projectile.spawnDelay = 0.2f;
			projectile.spawnRadius = radius;
			projectile.spawnSfx = Kit.Clip ("shoot");
			return projectile;
		}
	}
}
