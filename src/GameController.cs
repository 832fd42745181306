/*
 * Runs one turn-based artillery match in a scene. Start picks a random map and prepares each
 * player's three item slots, HP bar and name, then OnGameStarted shuffles the players into
 * turnLists and gives slot 0 the first turn. Each frame Update runs the turn clock, charges shot
 * power and repeats angle steps while an arrow button is held. Input methods go through the On*
 * handlers, which look up a player by connectionUserName and act on that player's unit. Bullet
 * callbacks end the turn once nothing is left to fire, and OnPlayerDead ends the match when a team
 * has no living unit, saving rewards through PlayerData.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores this instance in the static core field.
/// </summary>
public class GameController : BelviriaMonoBehaviour {

	[Header ("UI Reference")]
	public Text timerText;
	public Slider angleSlider;
	public Image shootBar;
	public GameObject historyBarObj;
	/// <summary>
	/// Taken from historyBarObj in Awake; after each shot by a person it shows that shot's fill as
	/// a reference for the next one.
	/// </summary>
	Image historyBarImage;
	float historyFillAmount;

	[Header ("UI Container")]
	public BelviriaWindMgr windMgr;
	public GameObject angleControlUI;
	public GameObject movementControlUI;
	public GameObject timerUI;
	public GameObject shootBarUI;
	public CanvasGroup GameControlUICanvasGroup;

	[Header ("Game Container")]
	public Transform unitContainer;
	public Transform mapContainer;
	public Transform playerContainer;
	public Transform itemContainer;

	[Header ("Game Component")]
	public BelviriaGBCamera gbCamera;
	public BelviriaTurnIndicator turnIndicator;
	/// <summary>
	/// Turn order. Slot 0 always holds the player whose turn it is, because SetActivePlayer and
	/// SetSinglePlayerTurn both read slot 0.
	/// </summary>
	public GamePlayerTurnList[] turnLists;
	/// <summary>
	/// Anchored positions for item slots, by slot index; InitPlayers reads indices 0 to 2.
	/// </summary>
	public Vector2[] itemPositions;
	/// <summary>
	/// The team arrays are read only for alive counts and the result text, which always names
	/// teamB[0].
	/// </summary>
	public BelviriaPlayer[] teamA;
	public BelviriaPlayer[] teamB;
	public BelviriaItem[] gameItems;
	public string RoomMasterPlayerName;

	[Header ("Game Audios")]
	public AudioClip beepTimer;
	public AudioClip nextTurnSfx;


	[Header ("Game Maps")]
	public GameMap[] maps;

	[Header ("Players and Units")]
	public BelviriaPlayer[] allPlayers;
	public BelviriaPlayer curActivePlayer;
	public BelviriaPlayer myPlayer;
	public BelviriaUnit myUnit;

	[Header ("Game Objects")]
	public GameObject healEffectGO;
	/// <summary>
	/// Bullets still in flight; the camera follows the one added last.
	/// </summary>
	List<BelviriaBullet> activeBullets;

	[Header ("Game Params")]
	public Vector3 heroStartPos;
	/// <summary>
	/// Until the game starts, Update adds time to beforeGameElapsed and sets IsGameStarted once it
	/// reaches beforeGameDelay.
	/// </summary>
	float beforeGameElapsed;
	float beforeGameDelay;
	public bool IsGameStarted;
	public bool IsGameOver;
	public bool IsChangingTurn;
	public bool AlreadyShooting;
	public bool IsCharging;
	public bool IsMoving;
	float chargeElapsed;
	public float curShootPower;
	public int curShootAngle;
	public int curTurnIndex;
	/// <summary>
	/// turnElapsed counts up to one second, gameSecond counts down from turnDelay, and
	/// gameMillisecond counts down from millisecondDelay for display only.
	/// </summary>
	float turnElapsed;
	public bool IsTimeTicking;
	int gameSecond;
	float millisecondElapsed;
	int gameMillisecond;
	/// <summary>
	/// Hold-to-repeat state for the angle buttons, set by AngleUp/AngleDown, cleared by the release
	/// methods and driven in Update.
	/// </summary>
	bool IsArrowUpPressed;
	bool IsArrowDownPressed;
	bool IsArrowRapidStart;
	bool IsArrowHold;
	float arrowPressedElapsed;
	float arrowRapidElapsed;
	[Header ("Default Params")]
	int defaultAngleBarDegree = 45;
	/// <summary>
	/// Shot power is the charge fraction times this value, e.g. a bar filled to 0.75 gives 900.
	/// </summary>
	float maxShootPower = 1200f;
	public static GameController core;
	SpawnPool gamePool;
	/// <summary>
	/// Seconds on the clock at the start of a turn; ResetTimer shows "29.99".
	/// </summary>
	int turnDelay = 29;
	int millisecondDelay = 99;
	/// <summary>
	/// Seconds for the bar to fill. At full charge ManageShootPower releases the shot by itself.
	/// </summary>
	float chargeDelay = 3f;
	/// <summary>
	/// A button held for 0.15 s starts the repeat; after that the angle steps one degree every 0.03
	/// s.
	/// </summary>
	float arrowHoldDelay = 0.15f;
	float arrowRapidDelay = 0.03f;
	/// <summary>
	/// Names given at random to computer players in InitPlayers, each one no other player holds,
	/// since actions find their player by name.
	/// </summary>
	string[] randomName = new string[] {
		"Joko",
		"Eko",
		"Cahyo",
		"Dimas",
		"Iwan",
		"Santo",
		"Surya",
		"Rama",
		"Gatot",
		"Bagus",
		"Dirma",
		"Ari",
		"Tomi"

	};


	/// <summary>
	/// core is set here so other objects can reach the controller before Start runs. sceneName is
	/// saved so PlayAgain can reload this same scene.
	/// </summary>
	void Awake () {
		core = this;

		sceneName = Application.loadedLevelName;
		historyBarImage = historyBarObj.GetComponent<Image> ();
	}

	void OnEnable () {
		// Paired with the removal in OnDisable, so a disabled controller plays no shoot
		// animations.
		Messenger<BelviriaUnit>.AddListener ("_BulletSpawned", ShootAnim);
	}

	void OnDisable () {
		Messenger<BelviriaUnit>.RemoveListener ("_BulletSpawned", ShootAnim);
	}

	void ShootAnim (BelviriaUnit unit) {
		unit.ShootAnim ();
	}

	/// <summary>
	/// A bullet with no owner is ignored. A bullet that bursts in the dead zone does no splash
	/// damage but still counts against its owner's remaining bullets. The turn ends only when no
	/// bullet is in flight and the owner has none left to fire. For example, with a three-bullet
	/// shot totalBulletLeft goes 3→2→1 as the first two burst, and the third brings it to 0 with
	/// the list empty.
	/// </summary>
	public void OnBulletExplode (BelviriaBullet bullet, bool onDeadZone) {
		if (bullet.owner != null) {
			activeBullets.Remove (bullet);

			if (!onDeadZone) {
				SplashBulletDamage (bullet);
			}
			bullet.owner.totalBulletLeft--;
			if (activeBullets.Count > 0 || bullet.owner.totalBulletLeft > 0) {
				if (activeBullets.Count > 0) {
					// The camera jumps to the newest bullet still flying.
					gbCamera.SetTarget (activeBullets [activeBullets.Count - 1].transform, Vector3.zero);
				}
			} else { //next turn
				OnInitNextTurn ();
			}
		}
	}

	/// <summary>
	/// Checks every living unit, the shooter's own included, using the 2D distance from the bullet
	/// to the unit's colTarget (z is ignored). A unit closer than 1.2 takes a random 80 to 120
	/// percent of bullet.damage, truncated; damage 100 rolled as 119.7 deals 119.
	/// </summary>
	void SplashBulletDamage (BelviriaBullet bullet) {
		int totalPlayer = allPlayers.Length;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer player = allPlayers [i];
			if (player != null && player.curUnit != null && !player.curUnit.IsDead) {
				float deltaX = player.curUnit.colTarget.transform.position.x - bullet.transform.position.x;
				float deltaY = player.curUnit.colTarget.transform.position.y - bullet.transform.position.y;

				float dist = Mathf.Sqrt ((deltaX * deltaX) + (deltaY * deltaY));
				if (dist < 1.2f) {
					float dmg = Random.Range (bullet.damage * 0.8f, bullet.damage * 1.2f);
					player.curUnit.GetDamage ((int)dmg, true);
				}
			}
		}
	}

	/// <summary>
	/// A null bullet is ignored; otherwise the bullet is tracked and the camera follows it.
	/// </summary>
	public void OnBulletSpawned (BelviriaBullet bullet) {
		if (bullet != null) {
			activeBullets.Add (bullet);
			gbCamera.SetTarget (activeBullets [activeBullets.Count - 1].transform, Vector3.zero);
		}

	}

	/// <summary>
	/// The order matters here. activeBullets must exist before any bullet callback, and the map
	/// comes before the players. InitPlayers ends in OnGameStarted, which builds the turn order.
	/// ShowMissionPanel then sets IsGameStarted back to false, pausing Update's game logic until
	/// the panel is dismissed.
	/// </summary>
	protected override void Start () {
		base.Start ();

		// Needs an object named "AdsObject" in the scene. The ad requested here is shown later by
		// ShowMissionResultPanel.
		AdsScript ads = GameObject.Find ("AdsObject").GetComponent<AdsScript> ();
		ads.RequestInterstitial ();

		gamePool = PoolManager.Pools ["Game"];
		activeBullets = new List<BelviriaBullet> ();
		PoolObjects ();
		angleSlider.value = defaultAngleBarDegree;
		curShootAngle = defaultAngleBarDegree;
		PlayerData.getSharedInstance ().gc = this;
		GenerateMap ();
		InitPlayers ();

		ShowMissionPanel ("Mission Objective", "Destroy the enemy unit(s) !");
	}

	void GenerateMap () {
		// The integer overload of Random.Range excludes its upper bound, so any map index from 0
		// to Length-1 can come up.
		GameMap map = maps [Random.Range (0, maps.Length)];
		GameMap gameMap = Instantiate (map);
		
		gameMap.transform.parent = mapContainer;
	}

	/// <summary>
	/// Each player gets copies of the first three items from BelviriaResource. If that instance is
	/// null the slots stay null, and later item loops skip null slots. Items start hidden;
	/// SetPlayerItems shows them on their owner's turn.
	/// </summary>
	void InitPlayers () {
		int totalPlayer = allPlayers.Length;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer tempPlayer = allPlayers [i];
			if (tempPlayer != null) {
				tempPlayer.gameItems = new BelviriaItem[3];
				for (int j = 0; j < 3; j++) {
					if(BelviriaResource.instance == null){
						break;
					}
					tempPlayer.gameItems [j] = Instantiate (BelviriaResource.instance.gameItems [j]);
					tempPlayer.gameItems [j].IsUsed = false;
					tempPlayer.gameItems [j].transform.SetParent (itemContainer, false);
					tempPlayer.gameItems [j].transform.localScale = Vector3.one;
					RectTransform hTrans = tempPlayer.gameItems [j].transform as RectTransform;
					hTrans.anchoredPosition = itemPositions [j];
					tempPlayer.gameItems [j].gameObject.SetActive (false);
				}

				BelviriaUnit unit = tempPlayer.curUnit;

				if (unit != null) {

					// Units controlled by a person start at the default 45-degree bar. Computer
					// players get a name instead.
					if (!tempPlayer.isAI) {
						unit.SetAngleBarDegree (defaultAngleBarDegree);
					}
					if (tempPlayer.isAI) {
						int randomIndex = Random.Range (0, randomName.Length);
						// Rolls again until no player holds the name, since GetPlayerByName
						// returns only the first match.
						while (GetPlayerByName (randomName [randomIndex]) != null) {
							randomIndex = Random.Range (0, randomName.Length);
						}
						tempPlayer.connectionUserName = randomName [randomIndex];
					}
					// The HP bar and the unit hold references to each other.
					UnitHPBar tempHPBar = Instantiate (GameResource.core.hpBar);
					unit.hpBar = tempHPBar;
					tempHPBar.unit = unit;
					unit.SetPlayer (tempPlayer);
					unit.ResetProperties ();
				}
			}
		}
		OnPlayBGM ();
		OnGameStarted ();
	}

	void PoolObjects () {
	}


	protected override void Update () {
		base.Update ();
		if (!IsGameStarted) {
			if (beforeGameElapsed < beforeGameDelay) {
				beforeGameElapsed += Time.deltaTime;
				if (beforeGameElapsed >= beforeGameDelay) {
					IsGameStarted = true;
				}
			}
		} else {

			ManageShootPower ();
			if (IsTimeTicking) {
				ManageTurnTime ();
			}

			// Repeat works like this: the press gives one step, and the repeat starts at 0.15 s,
			// so a 0.45 s hold gives about ten more steps, depending on frame timing. SetAngle
			// clamps the result to 0..90.
			if (IsArrowHold) {
				if (arrowPressedElapsed < arrowHoldDelay) {
					arrowPressedElapsed += Time.deltaTime;
					if (arrowPressedElapsed >= arrowHoldDelay) {
						IsArrowRapidStart = true;
						arrowRapidElapsed = arrowRapidDelay;
					}

				}

				if (IsArrowRapidStart && arrowRapidElapsed > 0f) {
					arrowRapidElapsed -= Time.deltaTime;
					if (arrowRapidElapsed <= 0f) {
						arrowRapidElapsed = arrowRapidDelay;
						if (IsArrowUpPressed) {
							curShootAngle++;
						} else if (IsArrowDownPressed) {
							curShootAngle--;
						}

						SetAngle ();
					}
				}
			}
		}

		// myUnit is the unit whose turn it is, so if it dies the turn passes at once and its
		// TurnDelay rises by 50. isThisPlayerDead makes this happen once per death.
		if (myUnit.IsDead && !isThisPlayerDead) {
			isThisPlayerDead = true;
			OnInitNextTurn ();
			myUnit.TurnDelay += 50;
		}


		// GetKey is true every frame the key is held, so the confirmation is shown again on each
		// of those frames.
		if (Input.GetKey (KeyCode.Escape)) {
			TryToEndGame ();
		}

		// During a computer turn the history bar is hidden and the input blocker is forced on
		// every frame.
		if (isAITurn) {
			historyBarObj.SetActive (false);

			if (!restrictInput.activeSelf) {
				restrictInput.SetActive (true);
			}
		} else if (!historyBarObj.activeSelf) {
			historyBarObj.SetActive (true);
		}


	}

	/// <summary>
	/// gameMillisecond drops by one in each frame where at least 0.01 s has built up, at most once
	/// per frame; at 60 fps it drops every frame. The display updates only when a counter changes.
	/// </summary>
	void ManageTurnTime () {
		if (turnElapsed < 1f) {
			bool displayTrigger = false;
			turnElapsed += Time.deltaTime;
			if (millisecondElapsed < 0.01f) {
				millisecondElapsed += Time.deltaTime;
				if (millisecondElapsed >= 0.01f) {
					millisecondElapsed = 0f;
					gameMillisecond--;
					displayTrigger = true;
				}
			}

			// When gameSecond reaches 0, turnElapsed is not reset. It stays at 1 or more, so the
			// outer check stops the clock until ResetTimer.
			if (turnElapsed >= 1f) {
				gameSecond--;
				if (gameSecond == 0) {
					gameMillisecond = 0;

					OnTimesUp ();
				} else {
					millisecondElapsed = 0f;
					gameMillisecond = millisecondDelay;
					turnElapsed = 0f;

				}
				GameResource.core.PlaySE (beepTimer);
				displayTrigger = true;

			}
			if (displayTrigger) {
				timerText.text = DoubleDigitFormat (gameSecond) + "." + DoubleDigitFormat (gameMillisecond);
			}
		}
	}

	/// <summary>
	/// Pads one digit to two, e.g. 7 becomes "07", while 12 stays "12".
	/// </summary>
	string DoubleDigitFormat (int value) {
		string format = value.ToString ();
		if (value < 10) {
			format = "0" + format;
		}
		return format;
	}

	/// <summary>
	/// The charge fills linearly over chargeDelay, e.g. 1.5 s gives 0.5. A person's charge is shown
	/// on shootBar; a computer's is kept in aiShootPower.
	/// </summary>
	void ManageShootPower () {
		if (IsCharging && chargeElapsed < chargeDelay) {
			chargeElapsed += Time.deltaTime;
			if (!isAITurn) {
				shootBar.fillAmount = chargeElapsed / chargeDelay;
			} else {
				aiShootPower = chargeElapsed / chargeDelay;
			}

			if (chargeElapsed >= chargeDelay) {
				if (!isAITurn) {
					shootBar.fillAmount = 1f;
				} else {
					aiShootPower = 1f;
				}

				ReleaseShoot ();
			}
		}
	}


	/// <summary>
	/// False while charging or during the pause between turns. It gates moving, aiming, charging
	/// and items.
	/// </summary>
	public bool CanMove () {
		return !IsCharging && !IsChangingTurn;
	}

	/// <summary>
	/// Acts only when the current player is a person, and sends myPlayer's name, which
	/// SetSinglePlayerTurn points at the turn holder.
	/// </summary>
	public void MoveLeft () {

		if (IsGameOver) {
			return;
		}

		if (!CanMove ()) {
			return;
		}

		if (!curActivePlayer.isAI) {
			OnMove (myPlayer.connectionUserName, "left");
		}
	}

	public void MoveRight () {
		if (IsGameOver) {
			return;
		}

		if (!CanMove ()) {
			return;
		}

		if (!curActivePlayer.isAI) {
			OnMove (myPlayer.connectionUserName, "right");
		}
	}

	/// <summary>
	/// Has no game-over or CanMove check, so releasing the button always stops the unit.
	/// </summary>
	public void StopMoving () {
		if (!curActivePlayer.isAI) {
			OnStopMoving (myPlayer.connectionUserName);
		}
	}

	/// <summary>
	/// Slider entry point. It only stores the truncated value and does not send it to the unit.
	/// </summary>
	public void SetAngle (float value) {
		if (IsGameOver) {
			return;
		}

		if (!CanMove () || myPlayer == null) {
			return;
		}

		if (myUnit != null) {
			curShootAngle = (int)value;
		}

	}

	public void SetAngle () {
		if (IsGameOver) {
			return;
		}

		// The clamp comes before the CanMove check, so the stored angle stays in 0..90 even when
		// it is not sent on.
		if (curShootAngle < 0) {
			curShootAngle = 0;
		} else if (curShootAngle > 90) {
			curShootAngle = 90;
		}

		if (!CanMove () || myPlayer == null) {
			return;
		}
		if (myUnit != null) {
			OnSetAngle (myPlayer.connectionUserName, curShootAngle);
		}
	}

	/// <summary>
	/// Steps once at once, then arms the hold-repeat that Update drives. Blocked after the shot is
	/// fired.
	/// </summary>
	public void AngleUp () {
		if (IsGameOver) {
			return;
		}

		if (AlreadyShooting) {
			return;
		}

		curShootAngle++;
		SetAngle ();

		IsArrowUpPressed = true;
		IsArrowRapidStart = false;
		IsArrowHold = true;
		arrowPressedElapsed = 0f;
		arrowRapidElapsed = 0f;
	}

	public void AngleDown () {
		if (IsGameOver) {
			return;
		}

		if (AlreadyShooting) {
			return;
		}
		curShootAngle--;
		SetAngle ();

		IsArrowDownPressed = true;
		IsArrowRapidStart = false;
		IsArrowHold = true;
		arrowPressedElapsed = 0f;
		arrowRapidElapsed = 0f;
	}

	/// <summary>
	/// IsArrowRapidStart is left as it is; the next press resets it.
	/// </summary>
	public void AngleUpRelease () {
		IsArrowHold = false;
		IsArrowUpPressed = false;

	}

	public void AngleDownRelease () {
		IsArrowHold = false;
		IsArrowDownPressed = false;
	}

	/// <summary>
	/// Starts a new charge from zero, which ManageShootPower advances, and tells the unit through
	/// OnCharge.
	/// </summary>
	public void ChargePower () {
		if (IsGameOver) {
			return;
		}

		if (!CanMove ()) {
			return;
		}

		if (AlreadyShooting) {
			return;
		}
		IsCharging = true;

		if (isAITurn && !isInputFromPlayer) {
			IsCharging = true;
		}

		chargeElapsed = 0f;
		shootBar.fillAmount = 0f;
		OnCharge (myPlayer.connectionUserName);
	}

	/// <summary>
	/// Acts only while charging, so a second release, or a release after the automatic one, does
	/// nothing. Power is the computer's fraction or the bar fill times maxShootPower.
	/// </summary>
	public void ReleaseShoot () {

		if (isAITurn && isInputFromPlayer) {
			isInputFromPlayer = false;
		}
		if (IsGameOver) {
			return;
		}
		if (isInputFromPlayer) {
			isInputFromPlayer = false;
		}

		if (IsCharging) {
			IsCharging = false;
			if (isAITurn) {
				curShootPower = aiShootPower * maxShootPower;
			} else {
				curShootPower = shootBar.fillAmount * maxShootPower;
				// Only a person's fill is kept for the history bar.
				historyFillAmount = shootBar.fillAmount;
			}

			if (!isAITurn) {
				historyBarImage.fillAmount = historyFillAmount;
			}

			Shoot ();
		}
	}

	/// <summary>
	/// AlreadyShooting allows one shot per turn; InitNextTurn clears it. The angle comes from
	/// myUnit.GetShootAngle, not from curShootAngle.
	/// </summary>
	public void Shoot () {
		if (IsGameOver) {
			return;
		}
		if (AlreadyShooting) {
			return;
		}
		AlreadyShooting = true;
		if (!curActivePlayer.isAI) {
			OnShoot (myPlayer.connectionUserName, curShootPower, myUnit.GetShootAngle (), IsSpecialShootActivated);
		}

		if (isAITurn && !isInputFromPlayer) {
			OnShoot (myPlayer.connectionUserName, curShootPower, myUnit.GetShootAngle (), IsSpecialShootActivated);
		}
	}

	/// <summary>
	/// Items can't be used while charging, between turns or after firing.
	/// </summary>
	public void UseItem (string id) {
		if (IsGameOver) {
			return;
		}
		if (!CanMove () || AlreadyShooting) {
			return;
		}
		BelviriaResource.instance.PlayOKSound ();
		OnUseItem (myPlayer.connectionUserName, id);
	}

	public Transform test;
	public Sprite normalShootSprite;
	public Sprite specialShootSprite;
	public Image shootModeImage;
	public bool IsSpecialShootActivated;

	/// <summary>
	/// Switches the shot mode that Shoot passes with each shot and swaps the mode icon.
	/// </summary>
	public void ShootModeTriggered () {
		BelviriaResource.instance.PlayOKSound ();
		if (IsSpecialShootActivated) {
			IsSpecialShootActivated = false;
			shootModeImage.sprite = normalShootSprite;
		} else {
			IsSpecialShootActivated = true;
			shootModeImage.sprite = specialShootSprite;
		}
	}

	/// <summary>
	/// Movement stops only when the active player's connection ID matches myPlayer's. A turn that
	/// ends with no shot fired adds 50 to myUnit's TurnDelay, which NextTurn compares when ordering
	/// turns.
	/// </summary>
	public void TimesUp () {
		if (curActivePlayer.connectionUserID == myPlayer.connectionUserID) {
			myUnit.StopMoving ();
		}

		if (!AlreadyShooting) {
			myUnit.TurnDelay += 50;
		}

		OnInitNextTurn ();
	}

	/// <summary>
	/// Stops the clock, charging and arrow repeat, and ends every unit's charge. IsChangingTurn
	/// blocks input during the 2 s pause before NextTurn; a dead turn player skips that pause.
	/// </summary>
	void InitNextTurn () {
		if (IsGameOver) {
			return;
		}
		IsTimeTicking = false;
		IsCharging = false;
		IsArrowHold = false;


		int totalPlayer = allPlayers.Length;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer player = allPlayers [i];
			if (player != null) {
				BelviriaUnit unit = player.curUnit;
				if (unit != null) {
					unit.OnStopCharge ();
				}
			}
		}
		IsChangingTurn = true;
		AlreadyShooting = false;
		if (!isThisPlayerDead) {
			Invoke ("NextTurn", 2f);
		} else {
			Invoke ("NextTurn", 0f);
		}

	}



	/// <summary>
	/// Has no team check. It returns the first player in turnLists order whose name differs from
	/// the current player's.
	/// </summary>
	public BelviriaPlayer FindEnemy () {
		int totalListTurns = turnLists.Length;
		for (int i = 0; i < totalListTurns; i++) { //Find Enemy
			BelviriaPlayer otherPlayer = turnLists [i].player;
			if (otherPlayer != null) {
				if (otherPlayer.connectionUserName != curActivePlayer.connectionUserName) {
					return otherPlayer;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// curTurnIndex rises each turn, and the wind changes on turns 4, 8, 12 and so on.
	/// </summary>
	public void NextTurn () {
		if (IsGameOver) {
			return;
		}

		if (curActivePlayer == null) {
			return;
		}
		curTurnIndex++;
		if (curTurnIndex % 4 == 0) {
			windMgr.ChangeWindForce ();
		}

		int totalPlayer = turnLists.Length;
		int playerIteration = 0;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer tempPlayer = turnLists [i].player;
			if (tempPlayer != null) {
				BelviriaUnit unit = tempPlayer.curUnit;
				if (unit != null) {
					unit.angleBar.gameObject.SetActive (false);
					unit.hpBar.fuelUI.SetActive (false);
				}
			}
		}

		BelviriaPlayer enemyUnit = FindEnemy ();

		// The order rotates only when that other player's TurnDelay is not above the current
		// one's. Filled slots move up one and the current player goes after the last of them, so
		// [A,B,C] becomes [B,C,A]. If B's delay is higher, nothing moves and A acts again.
		if (enemyUnit != null) {
			if (enemyUnit.curUnit.TurnDelay <= curActivePlayer.curUnit.TurnDelay) {
				for (int i = 1; i < totalPlayer; i++) { //Shift Turn Lists
					BelviriaPlayer otherPlayer = turnLists [i].player;
					if (otherPlayer != null) {
						turnLists [i - 1].SetPlayer (otherPlayer);
						playerIteration++;
					}
				}
				turnLists [playerIteration].SetPlayer (curActivePlayer);
			}
		}

		// Clears the death flag so a later death in another turn triggers again.
		if (curActivePlayer.curUnit.IsDead) {
			isThisPlayerDead = false;
		}
		// SetActivePlayer must read slot 0 after the rotation. SetSinglePlayerTurn then lines
		// myPlayer and myUnit up with it.
		SetActivePlayer ();
		SetSinglePlayerTurn ();

		OnUpdateWindPowerInTurn ();

		ResetTimer ();

		IsArrowHold = false;
		IsChangingTurn = false;

		GameResource.core.PlaySE (nextTurnSfx);
	}

	/// <summary>
	/// Points myPlayer and myUnit at the slot 0 player, so the input methods act for whoever's turn
	/// it is. The angle is read from the unit's own bar, so each unit keeps its last angle.
	/// </summary>
	void SetSinglePlayerTurn () {
		myPlayer = turnLists [0].player;
		myUnit = myPlayer.curUnit;
		curShootAngle = myUnit.angleBar.curAngle;
		turnLists [0].CheckHighlight (myPlayer);
		turnIndicator.SetUnit (myUnit);
	}

	public void ResetTimer () {
		if (IsGameOver) {
			return;
		}
		IsTimeTicking = true;
		turnElapsed = 0f;
		millisecondElapsed = 0f;
		gameMillisecond = millisecondDelay;
		gameSecond = turnDelay;
		timerText.text = turnDelay + "." + gameMillisecond;
	}

	/// <summary>
	/// Hides the previous player's items, then sets up the slot 0 player. A computer turn resets
	/// the AI's state, sets its bar to 0 and blocks input; a person's turn unblocks input.
	/// </summary>
	public void SetActivePlayer () {
		if (curActivePlayer != null) {
			for (int i = 0; i < curActivePlayer.gameItems.Length; i++) {
				if (curActivePlayer.gameItems [i] != null) {
					curActivePlayer.gameItems [i].gameObject.SetActive (false);
				}
			}
		}

		curActivePlayer = turnLists [0].player;
		curActivePlayer.curUnit.InitTurn ();

		if (curActivePlayer.isAI) {
			isAITurn = true;

			curActivePlayer.curUnit.SetAngleBarDegree (0);
			ComputerAI ai = curActivePlayer.GetComponent<ComputerAI> ();
			ai.isThisAITurn = true;
			ai.sightedUnit = null;
			ai.obstacleFromUnit = null;
			ai.isAlreadyShooting = false;

			SetAngle (0f);
			RestrictInput ();
		} else {
			isAITurn = false;
			AllowInput ();
		}

		SetPlayerItems ();

		curActivePlayer.curUnit.angleBar.gameObject.SetActive (true);
		curActivePlayer.curUnit.hpBar.fuelUI.SetActive (true);
		gbCamera.SetTarget (curActivePlayer.curUnit.transform, new Vector3 (0, 0, 0));


		// Cancels every pending Invoke on this component, including a queued NextTurn.
		CancelInvoke ();
	}

	/// <summary>
	/// Shows only the item slots that exist and have not been used.
	/// </summary>
	void SetPlayerItems () {
		for (int i = 0; i < curActivePlayer.gameItems.Length; i++) {
			if (curActivePlayer.gameItems [i] != null && !curActivePlayer.gameItems [i].IsUsed) {
				curActivePlayer.gameItems [i].gameObject.SetActive (true);
			}

		}
	}

	public void RestrictInput () {
		restrictInput.SetActive (true);
	}

	public void AllowInput () {
		restrictInput.SetActive (false);
	}

	[Header ("AI Handler")]
	public bool isAITurn;
	public bool isInputFromPlayer;
	/// <summary>
	/// The computer's charge fraction, from 0 to 1.
	/// </summary>
	float aiShootPower;
	/// <summary>
	/// Set when the turn unit is found dead in Update and cleared in NextTurn. While it is set,
	/// InitNextTurn skips its 2 s wait.
	/// </summary>
	bool isThisPlayerDead;

	public GameObject restrictInput;
	public GameObject missionPanel;
	public Text missionTitle;
	public Text missionDescription;

	/// <summary>
	/// Also stops Update's game logic and blocks input until DismissMissionPanel.
	/// </summary>
	public void ShowMissionPanel (string title, string desc) {
		missionPanel.SetActive (true);
		missionTitle.text = title;
		missionDescription.text = desc;
		IsGameStarted = false;
		RestrictInput ();
	}

	public void DismissMissionPanel () {
		missionPanel.SetActive (false);
		IsGameStarted = true;
		AllowInput ();
	}

	public GameObject missionResultPanel;
	public Text resultTitle;
	public Text resultDesc;
	public Text rewardLabel;
	public Text expLabel;
	string sceneName;

	public int goldRewards;
	public int expRewards;
	public Text debugText;

	/// <summary>
	/// Blocks input and shows the interstitial requested in Start.
	/// </summary>
	public void ShowMissionResultPanel (string title, string desc) {
		missionResultPanel.SetActive (true);
		resultTitle.text = title;
		resultDesc.text = desc;
		RestrictInput ();

		AdsScript ads = GameObject.Find ("AdsObject").GetComponent<AdsScript> ();

		ads.ShowInterstitial ();


	}

	public void DismissMissionResultPanel () {
		missionResultPanel.SetActive (false);
	}

	public void PlayAgain () {
		DismissMissionResultPanel ();
		BelviriaRootController.instance.LoadScene (sceneName, 2f, false, true, true, true);
	}

	public void OK () {
		DismissMissionResultPanel ();
		Invoke ("OnBackToLobby", 2f);

	}

	public GameObject notificationPanel;
	public Text notificationTitle;
	public Text notificationContent;

	public void ShowNotification (string title, string content) {
		notificationPanel.SetActive (true);
		notificationTitle.text = title;
		notificationContent.text = content;
	}

	public void DismissNotification () {
		notificationPanel.SetActive (false);
		// Play resumes only if the mission panel is closed and the game is not over.
		IsGameStarted = !missionPanel.activeSelf && !IsGameOver;
	}

	public void TryToEndGame () {
		ShowNotification ("End Battle", "Are you sure ?");
	}

	/// <summary>
	/// The three lookups scan allPlayers in order, return the first match and return null when
	/// nothing matches.
	/// </summary>
	public BelviriaPlayer GetPlayerByIndex (int index) {
		int totalPlayer = allPlayers.Length;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer player = allPlayers [i];
			if (player != null) {
				if (player.connectionIndex == index) {
					return player;
				}
			}
		}
		return null;
	}

	public BelviriaPlayer GetPlayerByConnectionID (string conID) {
		int totalPlayer = allPlayers.Length;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer player = allPlayers [i];
			if (player != null) {
				if (player.connectionUserID == conID) {
					return player;
				}
			}
		}
		return null;
	}

	public BelviriaPlayer GetPlayerByName (string name) {
		int totalPlayer = allPlayers.Length;
		for (int i = 0; i < totalPlayer; i++) {
			BelviriaPlayer player = allPlayers [i];
			if (player != null) {
				if (player.connectionUserName == name) {
					return player;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Null slots, players with no unit and dead units are not counted.
	/// </summary>
	int GetTotalAlivePlayerTeamA () {
		int totalPlayerA = teamA.Length;
		int totalAlive = 0;
		for (int i = 0; i < totalPlayerA; i++) {
			if (teamA [i] != null && teamA [i].curUnit != null && !teamA [i].curUnit.IsDead) {
				totalAlive++;
			}
		}
		return totalAlive;
	}

	int GetTotalAlivePlayerTeamB () {
		int totalPlayerB = teamB.Length;
		int totalAlive = 0;
		for (int i = 0; i < totalPlayerB; i++) {
			if (teamB [i] != null && teamB [i].curUnit != null && !teamB [i].curUnit.IsDead) {
				totalAlive++;
			}
		}
		return totalAlive;
	}

	/* Callback */
	public void OnGameStarted () {
		if (!IsGameStarted) {
			IsGameStarted = true;
			OnGenerateTurns ();
			OnChangeWindForce ();
		}
	}

	public void OnPlayBGM () {
		GameResource.core.PlayGameplayBGM (Random.Range (0, GameResource.core.gameplayBGM.Length));
	}

	/// <summary>
	/// Passes the expired clock on to TimesUp.
	/// </summary>
	public void OnTimesUp () {
		TimesUp ();
	}

	/// <summary>
	/// Clears the computer's turn flag before InitNextTurn.
	/// </summary>
	public void OnInitNextTurn () {

		if (curActivePlayer.isAI) {
			ComputerAI ai = curActivePlayer.GetComponent<ComputerAI> ();
			ai.isThisAITurn = false;
		}
		InitNextTurn ();
	}

	/// <summary>
	/// Checks after every death whether either team has no living unit left.
	/// </summary>
	public void OnPlayerDead (string playerName) {
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null) {
				unit.Dead ();
			}
		}

		int aliveTeamA = GetTotalAlivePlayerTeamA ();
		int aliveTeamB = GetTotalAlivePlayerTeamB ();

		if (aliveTeamA == 0 || aliveTeamB == 0) {
			OnGameEnded ();
		}
	}

	public void OnGameEnded () {
		IsGameOver = true;

		int aliveTeamA = GetTotalAlivePlayerTeamA ();
		int aliveTeamB = GetTotalAlivePlayerTeamB ();

		// Victory means teamB has more living units than teamA, so if both are 0 the result is
		// "Failed". Rewards are added to PlayerData and saved under the PlayerPrefs keys that
		// PlayerData.Awake loads.
		if (aliveTeamB > aliveTeamA) {
			ShowMissionResultPanel ("Victory", "" + teamB [0].connectionUserName + " Win !!");
			rewardLabel.text = goldRewards.ToString () + " Gold Acquired";
			expLabel.text = expRewards.ToString () + " Exp Acquired";

			if (expRewards == 0){
				expLabel.gameObject.SetActive(false);
			}

			PlayerData.getSharedInstance ().playerExp += expRewards;
			PlayerData.getSharedInstance ().playerGold += goldRewards;

			PlayerPrefs.SetInt ("PlayerExp", PlayerData.getSharedInstance ().playerExp);
			PlayerPrefs.SetInt ("PlayerGold", PlayerData.getSharedInstance ().playerGold);
		} else {
			ShowMissionResultPanel ("Failed", "" + teamB [0].connectionUserName + " Lose the Match..");
			rewardLabel.text = "";
			expLabel.text = "";
		}


		// Stops Update's game logic.
		IsGameStarted = false;
	}

	public void OnBackToLobby () {
		BelviriaRootController.instance.LoadScene ("Lobby", 2f, false, true, true, true);
	}

	public void TryToBackToLobby () {
		OnBackToLobby ();
	}

	public void OnChangeWindForce () {
		windMgr.ChangeWindForce ();
	}

	public void OnUpdateWindPowerInTurn () {
		windMgr.UpdateWindPowerInTurn ();
	}

	public void OnCharge (string playerName) {
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null && !unit.IsDead) {
				unit.OnCharge ();
			}
		}
	}

	/// <summary>
	/// Any direction other than "left" moves the unit right.
	/// </summary>
	public void OnMove (string playerName, string direction) {
		if (IsGameOver) {
			return;
		}
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null && !unit.IsDead) {
				if (direction == "left") {
					unit.MoveLeft ();
				} else {
					unit.MoveRight ();
				}
			}
		}
	}

	public void OnStopMoving (string playerName) {
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null && !unit.IsDead) {
				unit.StopMoving ();
			}
		}
	}

	public void OnSetAngle (string playerName, int angle) {
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null && !unit.IsDead) {
				unit.SetAngleBarDegree (angle);
			}
		}
	}

	public void OnShoot (string playerName, float shootPower, float shootAngle, bool specialShoot) {
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null && !unit.IsDead) {
				unit.Shoot (shootPower, shootAngle, specialShoot);
				// The clock stops once the shot is sent.
				IsTimeTicking = false;
			}
		}
	}

	public void OnUseItem (string playerName, string itemID) {
		BelviriaPlayer player = GetPlayerByName (playerName);
		if (player != null) {
			BelviriaUnit unit = player.curUnit;
			if (unit != null && !unit.IsDead) {
				unit.UseItem (itemID);
			}
		}
	}

	/// <summary>
	/// Hides every turn slot and every unit's aim and fuel UI, then collects the players that have
	/// a unit. Each loop draws one remaining player at random into the next slot; for example,
	/// drawing B, then A, then C gives [B,A,C], and B starts. turnLists needs at least as many
	/// entries as allPlayers.
	/// </summary>
	public void OnGenerateTurns () {

		int totalPlayers = allPlayers.Length;
		List<BelviriaPlayer> tempPlayers = new List<BelviriaPlayer> ();
		for (int i = 0; i < totalPlayers; i++) {

			BelviriaPlayer player = allPlayers [i];
			turnLists [i].gameObject.SetActive (false);

			if (player != null) {
				BelviriaUnit unit = player.curUnit;

				if (unit != null) {
					unit.angleBar.gameObject.SetActive (false);
					unit.hpBar.fuelUI.SetActive (false);
					tempPlayers.Add (player);
				}
			}
		}

		totalPlayers = tempPlayers.Count;
		int n = 0;
		while (tempPlayers.Count > 0) {
			int r = UnityEngine.Random.Range (0, tempPlayers.Count);
			turnLists [n].SetPlayer (tempPlayers [r]);
			tempPlayers.RemoveAt (r);
			turnLists [n].gameObject.SetActive (true);
			n++;
		}

		SetActivePlayer ();
		SetSinglePlayerTurn ();
		ResetTimer ();
	}
}
