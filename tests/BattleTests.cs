/*
 * Plays battles through typed command lines and checks the results on the live game state. Most
 * tests call Battle to reach a started match, then UntilHumanTurn so that commands land in the
 * player's own turn. B1 checks the state before the mission panel is dismissed, and B9 checks it
 * during the computer's opening turn. Time passes only through "wait" lines and EngineHost.Frame
 * loops, so each expected position, fill and text depends on the seconds elapsed. Several tests
 * set unit or projectile fields directly before acting, to force a case such as a high-HP target
 * or a repeating shot.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Tests {
	public class BattleTests : BattleTest {
		[Fact]
		public void B1_BattleStartsWithPickedUnitsItemsTurnsWindAndMission () {
			// Start and Type are used instead of Battle so the mission panel is still up, which
			// lets the test see IsGameStarted false before dismissal.
			Start ();
			Type ("MenuVersus.SelectUnit 1", "wait 2");
			Assert.Equal ("Blue Cannon", Mine.name);
			// Exactly one unit per side: the picked unit and the computer's.
			Assert.Equal (2, EngineHost.Objects.Count (o => o.GetComponent<BelviriaUnit> () != null));
			// The computer's name is read from teamA rather than written out, so the check holds
			// whatever name that side is given.
			string computer = Game.teamA [0].connectionUserName;
			Assert.Equal (computer, Enemy.hpBar.unitName.text);
			Assert.Equal ("Player", Mine.hpBar.unitName.text);
			Assert.Equal (new[] { "heal", "dual", "bunge" }, Game.teamB [0].gameItems.Select (i => i.id));
			// Both name lists are sorted before comparing, so only which names appear is checked,
			// not the row order.
			Assert.Equal (new[] { computer, "Player" }.OrderBy (n => n), Game.turnLists.Select (t => t.name.text).OrderBy (n => n));
			Assert.Equal (Game.windMgr.curPower.ToString (), Game.windMgr.windLabel.text);
			Assert.Equal ("29.99", Game.timerText.text);
			Assert.Equal ("Mission Objective", Game.missionTitle.text);
			Assert.Equal ("Destroy the enemy unit(s) !", Game.missionDescription.text);
			Assert.False (Game.IsGameStarted);
			Type ("Game Controller.DismissMissionPanel");
			Assert.True (Game.IsGameStarted);
			Assert.False (Game.missionPanel.activeSelf);
		}

		[Fact]
		public void B2_MovingDrainsFuelAndStopsAfterFourSeconds () {
			Battle ();
			UntilHumanTurn ();
			float x = Mine.transform.position.x;
			// Moving left for 0.98 s covers 0.7 units, faces the sprite left through localScale.x
			// = -1, and leaves a quarter of the fuel used.
			Type ("GameController.MoveLeft", "wait 0.98");
			Assert.Equal (x - 0.7f, Mine.transform.position.x, 2);
			Assert.Equal (-1, Mine.transform.localScale.x);
			Assert.Equal (0.75f, Mine.hpBar.fuelBar.fillAmount, 2);
			// After StopMoving, a further second of waiting must leave the position unchanged.
			Type ("GameController.StopMoving", "wait 1");
			Assert.Equal (x - 0.7f, Mine.transform.position.x, 2);
			// The remaining 0.75 of fuel lasts about 3 s at 0.7 units per second, so from x - 0.7
			// the unit ends near x + 1.4 (2.1 units right) and stops by itself.
			Type ("GameController.MoveRight", "wait 4");
			Assert.True (Mine.EmptyFuel);
			Assert.False (Mine.IsMoving);
			Assert.Equal (x + 1.4f, Mine.transform.position.x, 1);
			Assert.Equal (0, Mine.transform.position.y);
		}

		[Fact]
		public void UnitTiltsWithTheGroundUpToThirtyDegreesAndSeesWallsAhead () {
			Battle ();
			// The box needs both the Ground tag and the Ground layer to count as terrain; it is
			// 0.5 tall and set 0.25 below the front foot sensor, so its top is level with that
			// sensor.
			GameObject step = new GameObject ("Step");
			step.tag = "Ground";
			step.layer = LayerMask.NameToLayer ("Ground");
			step.AddComponent<BoxCollider2D> ().size = new Vector2 (0.4f, 0.5f);
			step.transform.position = Mine.footFrontSensor.transform.position + new Vector3 (0, -0.25f, 0);
			Type ("wait 0.1");
			Assert.Equal (30, Mine.transform.eulerAngles.z, 2);
			BoxCollider2D box = step.GetComponent<BoxCollider2D> ();
			// A wider box raised behind the unit, which faces right by default, tilts it the other
			// way; 330 in eulerAngles is -30 degrees.
			box.size = new Vector2 (0.65f, 0.5f);
			step.transform.position = Mine.transform.position + new Vector3 (-0.375f, 0.25f, 0);
			Type ("wait 0.1");
			Assert.Equal (330, Mine.transform.eulerAngles.z, 2);
			// A tall, thin box 0.8 ahead of the unit is a wall rather than a slope.
			box.size = new Vector2 (0.3f, 2);
			step.transform.position = Mine.transform.position + new Vector3 (0.8f, 1, 0);
			Type ("wait 0.1");
			Assert.True (Mine.IsWallDetected);
			// Flipping the unit to face left and moving the box to -0.8 shows that the wall check
			// follows the facing.
			Mine.transform.localScale = new Vector3 (-1, 1, 1);
			step.transform.position = Mine.transform.position + new Vector3 (-0.8f, 1, 0);
			Type ("wait 0.1");
			Assert.True (Mine.IsWallDetected);
		}

		[Fact]
		public void B3_AimStepsHoldsClampsAndShowsDegrees () {
			Battle ();
			UntilHumanTurn ();
			// A single AngleUp press moves one step and the angle bar shows it at once as "46°".
			Type ("GameController.AngleUp");
			Assert.Equal ("46°", Mine.angleBar.angleText.text);
			// Holding for 0.5 s keeps stepping; the range allows for frame timing.
			Type ("wait 0.5");
			Assert.InRange (Game.curShootAngle, 53, 60);
			Type ("GameController.AngleUpRelease");
			int held = Game.curShootAngle;
			Type ("wait 0.5");
			Assert.Equal (held, Game.curShootAngle);
			// Values beyond 90 are clamped: 120 shows "90°".
			Type ("GameController.SetAngle 120", "GameController.SetAngle");
			Assert.Equal ("90°", Mine.angleBar.angleText.text);
			// From 3, one AngleDown step gives 2.
			Type ("GameController.SetAngle 3", "GameController.SetAngle", "GameController.AngleDown", "GameController.AngleDownRelease");
			Assert.Equal ("2°", Mine.angleBar.angleText.text);
			// Negative input is clamped at the low end: -4 gives 0.
			Type ("GameController.SetAngle -4", "GameController.SetAngle");
			Assert.Equal (0, Game.curShootAngle);
		}

		[Fact]
		public void B4_ChargedShotHitsThenTheTurnPasses () {
			Battle ();
			UntilHumanTurn ();
			// Power comes from the charge bar: with the bar at, say, 0.5 on release, curShootPower
			// is 600. The history bar keeps that fill to mark the last shot.
			Type ("GameController.ChargePower", "wait 1.3");
			float fill = Game.shootBar.fillAmount;
			Type ("GameController.ReleaseShoot");
			Assert.Equal (fill * 1200, Game.curShootPower, 1);
			Assert.Equal (fill, Game.historyBarObj.GetComponent<UnityEngine.UI.Image> ().fillAmount);
			int wind = Game.windMgr.curPower;
			// Up to 200 frames are run so the shell can fly until the enemy's HP bar first drops
			// below full.
			for (int i = 0; i < 200 && HP (Enemy) == 1; i++) {
				EngineHost.Frame ();
			}
			Assert.InRange (HP (Enemy), 0.65f, 0.76f);
			Assert.NotNull (GameObject.Find ("Explosion(Clone)"));
			Damage popup = Get<Damage> ();
			// The damage popup shows the lost fraction as a rounded percent: HP 0.7 gives "30".
			Assert.Equal (((int)System.Math.Round ((1 - HP (Enemy)) * 100)).ToString (), popup.label.text);
			// At 1.1 s after the hit, the popup and explosion are gone but the turn has not yet
			// passed; 0.9 s later it has, the timer is back at 29.99 and the wind has moved by at
			// most one.
			Type ("wait 1.1");
			Assert.Null (Get<Damage> ());
			Assert.Null (GameObject.Find ("Explosion(Clone)"));
			Assert.False (Game.isAITurn);
			Type ("wait 0.9");
			Assert.True (Game.isAITurn);
			Assert.Equal ("29.99", Game.timerText.text);
			Assert.InRange (Game.windMgr.curPower, wind - 1, wind + 1);
		}

		[Fact]
		public void FullChargeFiresByItselfAtFullPower () {
			Battle ();
			UntilHumanTurn ();
			// Three seconds of charging fills the bar, and the shot fires with no ReleaseShoot, at
			// the 1200 maximum.
			Type ("GameController.ChargePower", "wait 3");
			Assert.True (Game.AlreadyShooting);
			Assert.Equal (1200, Game.curShootPower);
			Assert.Equal (50, Mine.TurnDelay);
		}

		[Fact]
		public void SplashHurtsUnitsWithinRangeByEightyToHundredTwentyPercent () {
			Battle ();
			// A 10000 HP target absorbs many blasts, and HP fraction times 10000 gives damage in
			// HP points.
			Enemy.MaxHP = 10000;
			Enemy.ResetProperties ();
			Transform prefab = Mine.projectiles [1].bullets [0];
			float last = 1;
			// Six blasts 1.19 from the target's centre lie inside the 1.2 splash range, and the
			// last at 1.21 lies just outside it.
			foreach (float dx in new[] { 1.19f, 1.19f, 1.19f, 1.19f, 1.19f, 1.19f, 1.21f }) {
				BelviriaBullet bullet = PoolManager.Pools ["Game"].Spawn (prefab).GetComponent<BelviriaBullet> ();
				bullet.owner = Mine;
				bullet.transform.position = Enemy.colTarget.position + new Vector3 (dx, 0, 0);
				// The bullet is exploded in place, so no flight or aiming is involved.
				Game.OnBulletExplode (bullet, false);
				// Damage is the drop in bar fill scaled back to HP: 1.0 to 0.997 gives 30.
				float dealt = (last - HP (Enemy)) * 10000;
				last = HP (Enemy);
				if (dx < 1.2f) {
					// 23.9 to 36.1 is 80% to 120% of a 30-point hit (24 to 36) with a margin for
					// float error.
					Assert.InRange (dealt, 23.9f, 36.1f);
				} else {
					Assert.Equal (0, dealt, 2);
				}
			}
		}

		[Fact]
		public void ProjectileWaitsItsBeforeSpawnDelayAndRepeatsWithNoRepeatDelay () {
			Battle ();
			UntilHumanTurn ();
			BelviriaProjectile shot = Mine.projectiles [1];
			// A one-second spawn delay and a single repeat, so the test can check both the wait
			// and the shot count.
			shot.beforeSpawn = true;
			shot.beforeSpawnDelay = 1;
			shot.repeatable = true;
			shot.maxRepeat = 1;
			// Released after 0.5 s of charging; a second later no bullet exists yet, and by 1.3 s
			// one does.
			Type ("GameController.ChargePower", "wait 0.5", "GameController.ReleaseShoot", "wait 1");
			Assert.Null (GameObject.Find ("Bullet(Clone)"));
			Type ("wait 0.3");
			Assert.NotNull (GameObject.Find ("Bullet(Clone)"));
			// Frames run until the turn passes, by which time every bullet, the repeat included,
			// has been used up.
			for (int i = 0; i < 2000 && !Game.isAITurn; i++) {
				EngineHost.Frame ();
			}
			Assert.Equal (0, Mine.totalBulletLeft);
			Assert.True (Game.isAITurn);
		}

		[Fact]
		public void ProjectileWithA3DBodyPushesThatBody () {
			Battle ();
			UntilHumanTurn ();
			BelviriaProjectile shot = Mine.projectiles [1];
			// The bullet template is kept inactive and put in place of the projectile's first
			// bullet; the spawned clone is the one checked.
			GameObject bullet = new GameObject ("Ball");
			bullet.AddComponent<BelviriaBullet> ();
			bullet.AddComponent<Rigidbody> ();
			bullet.SetActive (false);
			shot.bullets [0] = bullet.transform;
			// These flags make the projectile drive the 3D Rigidbody instead of a 2D one.
			shot.hasRigidbody2D = false;
			shot.hasRigidbody3D = true;
			Type ("GameController.ChargePower", "wait 0.5", "GameController.ReleaseShoot", "wait 0.3");
			Assert.True (GameObject.Find ("Ball(Clone)").GetComponent<Rigidbody> ().velocity.x > 0);
		}

		[Fact]
		public void B5_SpecialModeFiresTheSpecialProjectile () {
			Battle ();
			UntilHumanTurn ();
			// Toggling the shoot mode switches the button icon to the special-shot sprite.
			Type ("GameController.ShootModeTriggered");
			Assert.Equal ("special-shot", Game.shootModeImage.sprite.name);
			Type ("GameController.ChargePower", "wait 0.5", "GameController.ReleaseShoot", "wait 0.3");
			Assert.NotNull (GameObject.Find ("Special Bullet(Clone)"));
			// After the special shot, the firing unit's TurnDelay stands at 102.
			Assert.Equal (102, Mine.TurnDelay);
		}

		[Fact]
		public void B6_ItemsHealAndArmTheNextShotOnce () {
			Battle ();
			UntilHumanTurn ();
			// The unit takes 50 damage first so the heal can be measured: it brings the bar to
			// 0.9, raises TurnDelay to 51 and removes the heal item object.
			Mine.GetDamage (50, false);
			Type ("heal(Clone).UseItem");
			Assert.Equal (0.9f, HP (Mine), 3);
			Assert.Equal (51, Mine.TurnDelay);
			Assert.Null (GameObject.Find ("heal(Clone)"));
			// Dual is armed before charging. Bunge is tried while a charge is under way and is
			// refused.
			Type ("dual(Clone).UseItem", "GameController.ChargePower", "bunge(Clone).UseItem");
			Assert.False (Mine.IsUsingBungeShoot);
			Type ("wait 0.5", "GameController.ReleaseShoot", "wait 0.5");
			// The dual shot fires two bullets and disarms after that one use; TurnDelay then reads
			// 152.
			Assert.Equal (2, EngineHost.Objects.Count (o => o.name == "Bullet(Clone)"));
			Assert.False (Mine.IsUsingDualShoot);
			Assert.Equal (152, Mine.TurnDelay);
		}

		[Fact]
		public void HealIsCappedAtMaxHP () {
			Battle ();
			// Ten damage and then a heal leave the bar full at 1, not above it.
			Mine.GetDamage (10, false);
			Mine.UseItem ("heal");
			Assert.Equal (1, HP (Mine));
		}

		[Fact]
		public void B7_TimerBeepsEachSecondAndTimesUpCostsFifty () {
			Battle ();
			UntilHumanTurn ();
			Assert.Equal ("29.99", Game.timerText.text);
			// Earlier events are drained so that the next read holds only the beep.
			EngineHost.TakeEvents ();
			Type ("wait 1.02");
			Assert.Equal ("28.99", Game.timerText.text);
			Assert.Equal (new[] { "sound beep at volume 1" }, EngineHost.TakeEvents ());
			// When the timer runs out, TurnDelay is set to 50 and a turn change starts; the
			// computer holds the turn 2 s later.
			Type ("wait 28.6");
			Assert.Equal ("00.00", Game.timerText.text);
			Assert.Equal (50, Mine.TurnDelay);
			Assert.True (Game.IsChangingTurn);
			Type ("wait 2");
			Assert.True (Game.isAITurn);
		}

		[Fact]
		public void B8_TurnStaysWhileTheEnemyDelayIsHigherAndWindChangesEveryFourthTurn () {
			Battle ();
			UntilHumanTurn ();
			// With the enemy's delay one higher, NextTurn keeps the turn on the human side and
			// leaves the wind alone.
			Enemy.TurnDelay = Mine.TurnDelay + 1;
			Game.windMgr.curAngle = 1;
			Game.NextTurn ();
			Assert.False (Game.isAITurn);
			Assert.Equal (1, Game.windMgr.curAngle);
			Enemy.TurnDelay = Mine.TurnDelay;
			// With equal delays and curTurnIndex at 3, the next turn is the fourth one. It passes
			// to the computer, moves "Player" to row 1 and changes the wind angle.
			Game.curTurnIndex = 3;
			Game.NextTurn ();
			Assert.True (Game.isAITurn);
			Assert.Equal ("Player", Game.turnLists [1].name.text);
			Assert.NotEqual (1, Game.windMgr.curAngle);
		}

		[Fact]
		public void B9_ComputerAimsAndFiresInItsTurnWhileControlsAreBlocked () {
			Battle ();
			// Without UntilHumanTurn, the computer has the opening turn and the input blocker is
			// shown, so MoveLeft has no effect.
			Assert.True (Game.isAITurn);
			Assert.True (Game.restrictInput.activeSelf);
			float x = Mine.transform.position.x;
			Type ("GameController.MoveLeft", "wait 1");
			Assert.Equal (x, Mine.transform.position.x);
			// Up to 1000 frames are given for the computer to aim and fire on its own.
			for (int i = 0; i < 1000 && !Game.AlreadyShooting; i++) {
				EngineHost.Frame ();
			}
			Assert.True (Game.AlreadyShooting);
			Assert.True (Enemy.angleBar.curAngle > 0);
			Assert.True (Enemy.TurnDelay >= 50);
		}

		[Fact]
		public void ComputerSeesAnObstacleAlongItsSight () {
			Battle ();
			ComputerAI ai = Game.teamA [0].ai;
			GameObject rock = new GameObject ("Rock");
			rock.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.3f);
			// A small box is placed 10 units along the sight's right direction; after 0.1 s the AI
			// must report it and point at that exact transform.
			rock.transform.position = ai.obstacleSight.position + ai.obstacleSight.right * 10;
			Type ("wait 0.1");
			Assert.True (ai.isThereAnyObstacles);
			Assert.Same (rock.transform, ai.obstacleFromUnit);
		}
	}
}
