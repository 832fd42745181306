/*
 * Pooled bullet body that, once spawned from the "Game" pool, turns to face its direction of
 * travel each physics step. It leaves play on leaving a vertical band, on hitting a collider it
 * does not filter out, or, in subclasses that call CheckLifeSpan, after lifeTime. Each of these
 * exits goes through Despawn, which reports to GameController before returning the object to the
 * pool.
 */
using UnityEngine;
using PathologicalGames;

public class BelviriaBullet : MonoBehaviour {
	protected Vector2 sv;
	public Vector2 startPosition = Vector2.zero;
	public Vector3 centerPosition = Vector3.zero;

	public BelviriaProjectile parent;
	public BelviriaUnit owner;
	public BelviriaUnit target;
	public float radians;
	public float speed = 10f;
	public float velocity;

	public float distanceFromProjectile = 2.5f;

	protected float distance;

	public float lifeElapsed;
	public float lifeTime = 2f;

	public int damage = 10;
	public bool IsAlive;

	public float delayBeforeMove;
	protected float delayElapsed;

	public float startAngel;

	float shootAngle;

	protected SpawnPool gamePool;

	float deadZoneUp = 50f;
	float deadZoneDown = -15f;

	float lastXPos, lastYPos;
	public AudioClip explosionSfx;
	public BelviriaEffect explosionEffect;

	public bool IgnoreSameTag;
	public bool CanHitTrigger;

	public int dir;
	public float radius;

	protected float bulletElapsed;

	void Awake () {
		if (gamePool == null) {
			gamePool = PoolManager.Pools["Game"];
		}
	}

	public virtual void ReInit () {
		IsAlive = true;
	}

	protected virtual void OnSpawned(){

		if (gamePool == null) {
			gamePool = PoolManager.Pools ["Game"];
		}

		lifeElapsed = 0;
		delayElapsed = 0;
		bulletElapsed = 0;
	}

	public void SetLastPos(float x, float y){
		lastXPos = x;
		lastYPos = y;
	}

	public void SetAngle (float angle) {
		shootAngle = angle;
		transform.eulerAngles = new Vector3 (0, 0, shootAngle * 180 / Mathf.PI);
	}

	protected virtual bool CheckBeforeMoveDelay () {
		// A delayElapsed of -1 marks the delay as finished, so later calls return true at once.
		// The frame on which the delay runs out still returns false. OnSpawned resets the value to
		// 0, so each reuse waits again.
		if (delayBeforeMove > 0 && delayElapsed > -1) {
			if (delayElapsed < delayBeforeMove) {
				delayElapsed += Time.deltaTime;
				if (delayElapsed >= delayBeforeMove) {
					delayElapsed = -1;
				}
			}
			return false;
		} else {
			return true;
		}
	}

	void FixedUpdate(){
		// The heading comes from the displacement since the previous physics step, and SetLastPos
		// seeds the first one with the launch point. With no movement, Atan2(0,0) gives 0 degrees.
		float x = transform.position.x - lastXPos;
		float y = transform.position.y - lastYPos;

		float deg = Mathf.Atan2 (y, x) * 180 / Mathf.PI;
		transform.eulerAngles = new Vector3 (0, 0, deg);

		lastXPos = transform.position.x;
		lastYPos = transform.position.y;
	}

	protected virtual void Update () {

		if (!IsAlive) {
			return;
		}

		// Outside y from -15 to 50 the bullet is despawned as a dead-zone exit.
		if (transform.position.y <= deadZoneDown || transform.position.y >= deadZoneUp) {
			Despawn (true);
		}

	}

	protected virtual void CheckLifeSpan () {
		if (lifeElapsed < lifeTime) {
			lifeElapsed += Time.deltaTime;
			// LifeSpanEnded runs before Despawn, so a subclass hook still sees the bullet spawned.
			if (lifeElapsed >= lifeTime) {
				LifeSpanEnded ();
				Despawn (true);
			}
		}
	}

	protected virtual void  LifeSpanEnded () {
	}

	protected virtual void AttackTarget () {
	}

	protected virtual void Despawn (bool onDeadZone) {
		IsAlive = false;
		// IsAlive is cleared first, and the IsSpawned check means only the first of several
		// despawns in one frame notifies GameController.
		if (gamePool.IsSpawned (transform)) {
			
			GameController.core.OnBulletExplode (this, onDeadZone);
			gamePool.Despawn (transform);
		}
	}

	protected virtual void OnTriggerEnter2D (Collider2D collider) {
		if (IgnoreSameTag && tag == collider.tag) {
			return;
		}

		if (!CanHitTrigger && collider.isTrigger) {
			return;
		}

		if (explosionEffect != null) {
			gamePool.Spawn(explosionEffect.transform, transform.position, transform.rotation);
		}

		if (explosionSfx != null) {
			GameResource.core.PlaySE (explosionSfx);	
		}
		Despawn (false);
	}
}
