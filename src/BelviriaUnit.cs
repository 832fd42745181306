/*
 * Drives one combat unit each frame in three steps: it tilts the body to the terrain slope,
 * applies falling and fuel-limited walking, then kills the unit if it drops below the dead zone.
 * Damage, healing and fuel changes go to the attached UnitHPBar, and a death is reported once to
 * GameController through the owning player's connection id. Shoot picks a projectile slot from the
 * special flag and the pending item flags. It then adds to TurnDelay, the cost of the turn.
 * InitTurn or ResetProperties must run between turns to refill fuel.
 */
using UnityEngine;
using PathologicalGames;

public class BelviriaUnit : MonoBehaviour {

	/// <summary>
	/// World height at or below which Update treats the unit as fallen off the map.
	/// </summary>
	private const float deadZoneDown = -15f;
	
	public UnitHPBar hpBar;
	public UnitAngleBar angleBar;
	public BelviriaProjectile[] projectiles;
	public BelviriaPlayer player;
	public Animator animator;

	public float                MaxHP;
	public float                movementTime = 4;
	public float                movementSpeed = 0.7f;
	
	
	public float                movementElapsed;
	
	/// <summary>
	/// Signed walking speed: Start sets it to movementSpeed, and MoveLeft or MoveRight choose the
	/// sign.
	/// </summary>
	protected float             curMovementSpeed;
	protected float             curHP;
	
	public bool					IsMoving;
	public bool                 EmptyFuel;
	public bool                 IsDead;

	public Transform            colTarget;
	private SpawnPool           gamePool;

	//shoot
	public int                  totalBulletLeft;
	public int                  TurnDelay;
	
	//terrain
	public GameObject           footBackSensor;
	public GameObject           footFrontSensor;

	//gravity
	public float                gravityPower = 5;
	public bool                 IsGrounded;
	
	public RectTransform        playerSight;
	public RectTransform        obstacleSight;
	
	//body collision
	public bool                 IsWallDetected;
	public Transform            wallSensor;
	public Transform            groundSensor;

	// shoot special
	public bool                 IsUsingDualShoot;
	public bool                 IsUsingBungeShoot;

	void Start() {
		curHP = MaxHP;
		IsDead = false;
		IsMoving = false;
		EmptyFuel = false;
		
		curMovementSpeed = movementSpeed;
		
		// The "Game" pool must exist by Start, because GetDamage spawns damage labels from it.
		gamePool = PoolManager.Pools["Game"];
	}

	public void ShootAnim() {
		if(animator != null) {
			animator.SetTrigger("Shoot");
		}
	}
	
	/// <summary>
	/// Order matters: the body angle uses this frame's position before movement and gravity change
	/// it.
	/// </summary>
	void Update() {
		ManageBodyAngle();
		
		ManageMovement();
		
		if(!IsDead) {
			if(transform.position.y <= deadZoneDown) { // if the unit falls into the dead zone then insta kill
				// Twice MaxHP takes any HP up to MaxHP to zero or below, so GetDamage clamps it to
				// 0 and calls Dead; IsDead then stops this from repeating on later frames.
				GetDamage(MaxHP * 2);
			}
		}
	}

	public void SetAngleBarDegree(int angle) {
		if(angleBar != null)	angleBar.SetAngle(angle);
	}

	/// <summary>
	/// Negative damage raises curHP with no upper cap, because only the zero floor is checked here.
	/// </summary>
	public void GetDamage(float damage, bool showDamage = true) {
		curHP -= damage;
		
		if(curHP <= 0) {
			curHP = 0;
			Dead();
			if(animator != null)	animator.SetTrigger("Dead");
		} else {
			if(animator != null)	animator.SetTrigger("Flinch");
		}
		
		hpBar.SetHP(curHP, MaxHP);
		
		if(showDamage) {
			// Each hit spawns a fresh label from the pool at the unit's current position.
			Damage damageUI = gamePool.Spawn(GameResource.core.damageUI.transform).GetComponent<Damage>();
			damageUI.DisplayDamage(damage, transform.position);
			
		}
	}

	public void OnCharge() {
		if(animator != null) {
			animator.SetBool("Charging", true);
		}
	}
	
	public void OnStopCharge() {
		if(animator != null && animator.GetBool("Charging")) {
			animator.SetBool("Charging", false);
		}
	}

	/// <summary>
	/// IsDead guards this, so the controller hears of each death once until ResetProperties clears
	/// the flag.
	/// </summary>
	public void Dead() {
		if(!IsDead) {
			IsDead = true;
			GameController.core.OnPlayerDead(player.connectionUserID);
		}
	}
	
	public void ResetProperties() {
		curHP = MaxHP;
		IsDead = false;
		
		InitTurn();
	}
	
	/// <summary>
	/// IsGrounded and IsWallDetected are recomputed from scratch every frame, so they reflect only
	/// this frame's linecasts against the Ground layer.
	/// </summary>
	private void ManageMovement() {
		
		IsGrounded = false;
		IsWallDetected = false;
		
		// Check LOS Ground DONT DELETE look: RAYCAST ON PHYSICS
		RaycastHit2D hit = Physics2D.Linecast(colTarget.position,groundSensor.position, 1 << LayerMask.NameToLayer("Ground"));
		if(hit.collider != null) {
			Vector3 p = transform.position;
			p.y = hit.point.y - groundSensor.localPosition.y;

			IsGrounded = true;
		}
		
		hit = Physics2D.Linecast(colTarget.position, wallSensor.position, 1 << LayerMask.NameToLayer("Ground"));
		if(hit.collider != null) {
			// A wall only counts when the hit surface faces back toward the unit, against the way
			// it is heading, so a slope behind it does not block.
			if(transform.localScale.x < 0) {
				if(hit.normal.x > 0.9f) {
					IsWallDetected = true;
				}
			}else if(transform.localScale.x > 0) {
				if(hit.normal.x < -0.9f) {
					IsWallDetected = true;
				}
			}
		}
		
		// With no ground between colTarget and groundSensor, the unit sinks gravityPower units per
		// second, for example 5 × 0.02 s = 0.1 units in a 20 ms frame.
		if(!IsGrounded) {
			Vector3 p = transform.position;
			p.y -= gravityPower * Time.deltaTime;
			transform.position = p;
		}

		// Fuel is walking time: movementElapsed counts seconds of movement, so with movementTime
		// 4, two seconds of walking sends 0.5 to SetFuelBar, which shows the bar half full.
		if(IsMoving && !EmptyFuel) {
			movementElapsed += Time.deltaTime;
			
			Vector3 p = transform.position;
			p.x += curMovementSpeed * Time.deltaTime;
			transform.position = p;
			
			hpBar.SetFuelBar(movementElapsed / movementTime);
			
			// EmptyFuel stays set and blocks all further walking until InitTurn resets it.
			if(movementElapsed >= movementTime) {
				EmptyFuel = true;
				StopMoving();
			}
		}
	}
	
	/// <summary>
	/// The negative x scale flips the sprite, and ManageMovement and ManageBodyAngle read that sign
	/// as the facing.
	/// </summary>
	public void MoveLeft() {
		IsMoving = true;
		curMovementSpeed = -movementSpeed;
		transform.localScale = new Vector3(-1, 1, 1);

		if(animator != null) {
			animator.SetBool("Walking", true);
		}
	}
	
	public void MoveRight() {
		IsMoving = true;
		curMovementSpeed = movementSpeed;
		transform.localScale = new Vector3(1, 1, 1);

		if(animator != null) {
			animator.SetBool("Walking", true);
		}
	}
	
	public void StopMoving() {
		IsMoving = false;

		if(animator != null) {
			animator.SetBool("Walking", false);
		}
	}
	
	/// <summary>
	/// Returns radians in the range −π to π, taken from the unit's position to the angle bar's
	/// pointer.
	/// </summary>
	public float GetShootAngle() {
		float adjacent = angleBar.anglePointer.position.x - transform.position.x;
		float opposite = angleBar.anglePointer.position.y - transform.position.y;
		
		return Mathf.Atan2(opposite, adjacent);
	}
	
	public void UseItem(string id) {
		if(id == "heal") {
			// Heals 40% of MaxHP, capped at MaxHP: with MaxHP 100 and curHP 80, the total of 120
			// is cut back to 100. An id that matches no branch does nothing.
			curHP += MaxHP * 0.4f;
			if(curHP > MaxHP) {
				curHP = MaxHP;
			}
			hpBar.SetHP(curHP, MaxHP);
			Instantiate(GameController.core.healEffectGO, transform.position, Quaternion.identity);
			TurnDelay += 51;
		}else if(id == "dual") {
			IsUsingDualShoot = true;
			Instantiate(GameController.core.healEffectGO, transform.position, Quaternion.identity);
			TurnDelay += 51;
		}else if(id == "bunge") {
			IsUsingBungeShoot = true;
			Instantiate(GameController.core.healEffectGO, transform.position, Quaternion.identity);
			TurnDelay += 51;
		}
	}

	/// <summary>
	/// Projectile slots used: special shots take 0, 4 (dual) or 5 (bunge), and normal shots take 1,
	/// 2 or 3. Dual wins when both item flags are set, and only the flag that was used is cleared.
	/// </summary>
	public void Shoot(float shootPower, float shootAngle, bool specialShoot) {
		// special shoot
		if(specialShoot) {
			int type = 0;

			if(IsUsingDualShoot) {
				type = 4;
				IsUsingDualShoot = false;
			} else if(IsUsingBungeShoot) {
				type = 5;
				IsUsingBungeShoot = false;
			}
			
			// Expected bullet count: for example, spawnAmount 2 with maxRepeat 1 gives 2 × 2 = 4.
			totalBulletLeft = projectiles[type].spawnAmount * (projectiles[type].maxRepeat + 1);
			projectiles[type].owner = this;
			projectiles[type].SetPower(shootPower);
			projectiles[type].SetAngle(shootAngle);
			projectiles[type].Spawn();
			// Special shots cost 102 delay against 50 for normal ones; each item use adds another
			// 51.
			TurnDelay += 102;
			
		} else {
			int type = 1;
			
			if(IsUsingDualShoot) {
				type = 2;
				IsUsingDualShoot = false;
			} else if(IsUsingBungeShoot) {
				type = 3;
				IsUsingBungeShoot = false;
			}
			
			totalBulletLeft = projectiles[type].spawnAmount * (projectiles[type].maxRepeat + 1);
			
			projectiles[type].owner = this;

			projectiles[type].SetPower(shootPower);
			projectiles[type].SetAngle(shootAngle);
			projectiles[type].Spawn();
			TurnDelay += 50;
		}
		
		ShootAnim();
		OnStopCharge();
	}

	/// <summary>
	/// Casts rays 3 units down from the front and back foot sensors. A ray that misses, or that
	/// hits something not tagged Ground, leaves its point at the world origin, which skews the
	/// slope.
	/// </summary>
	private void ManageBodyAngle() {
		
		Vector2 sourcePos = new Vector2(footFrontSensor.transform.position.x, footFrontSensor.transform.position.y);
		RaycastHit2D hit = Physics2D.Raycast(sourcePos, -Vector2.up, 3, 1 << LayerMask.NameToLayer("Ground"));
		
		Vector2 currentFrontTerrainPos = Vector2.zero;
		
		if(hit.collider != null) {
			if(hit.transform.CompareTag("Ground")) {
				currentFrontTerrainPos = hit.point;
			}
		}
		
		sourcePos = new Vector2(footBackSensor.transform.position.x, footBackSensor.transform.position.y);
		hit = Physics2D.Raycast(sourcePos, -Vector2.up, 3, 1 << LayerMask.NameToLayer("Ground"));
		
		Vector2 currentBackTerrainPos = Vector2.zero;
		
		if(hit.collider != null) {
			if(hit.transform.CompareTag("Ground")) {
				currentBackTerrainPos = hit.point;
			}
		}
		
		float x = 0, y = 0;
		
		// Facing left puts the front sensor on the left, so the difference is reversed to keep the
		// vector pointing rightward. For example, front (0, 0.5) and back (1, 0) give (1, −0.5),
		// about −26.6 degrees.
		if(transform.localScale.x >= 1) { // right or left?
			x = currentFrontTerrainPos.x - currentBackTerrainPos.x;
			y = currentFrontTerrainPos.y - currentBackTerrainPos.y;
		} else {
			x = currentBackTerrainPos.x - currentFrontTerrainPos.x;
			y = currentBackTerrainPos.y - currentFrontTerrainPos.y;
		}
		
		// Atan2 returns −180 to 180 degrees; the clamp below then maps it to the tilt.
		float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
		
		// Tilt is clamped to ±30 degrees: angles above 100 are treated as the negative side and
		// raised to at least 330 degrees, which is -30; angles below -30 are raised to -30.
		if(angle != 0) {
			if(angle > 100) {
				if(angle < 330) {
					angle = 330;
				}
			}else if(angle > 30) {
				angle = 30;
			}else if(angle < -30) {
				angle = -30;
			}
		}
		
		transform.eulerAngles = new Vector3(0, 0, angle);
	}

	/// <summary>
	/// player must be non-null here, and its name becomes the label GetName later reads back from
	/// the HP bar.
	/// </summary>
	public void SetPlayer(BelviriaPlayer player) {
		this.player = player;
		hpBar.SetName(player.connectionUserName);
	}
	
	public string GetName() {
		return hpBar.unitName.text;
	}
	
	/// <summary>
	/// SetFuelBar(0) shows a full bar, because the bar displays one minus the fraction used.
	/// </summary>
	public void InitTurn() {
		movementElapsed = 0;
		EmptyFuel = false;
		IsMoving = false;
		
		hpBar.SetFuelBar(movementElapsed);
	}
}
