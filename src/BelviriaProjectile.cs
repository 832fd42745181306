/*
 * Emits pooled bullets in a timed pattern. Spawn resets the counters and arms the emitter. Update
 * then runs ManageSpawnPattern each frame while the emitter is armed and active: an optional wait,
 * a firing phase with one bullet per spawnDelay, then an optional repeat wait that restarts the
 * pattern. SpawnComplete then disarms the emitter and broadcasts. SetAngle (radians) and SetPower
 * shape every bullet SpawnBullet launches afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]

public class BelviriaProjectile : MonoBehaviour {

	protected SpawnPool gamePool;

	public List<Transform> bullets = new List<Transform> ();

	public string id;

	public float objectZDepth;

	public float spawnRadius;

	public bool hasRigidbody2D;
	public bool hasRigidbody3D;
	public Vector3 spawnForce = Vector3.zero;

	public AudioClip spawnTriggerSfx;
	public AudioClip spawnSfx;
	public AudioClip spawnEndSfx;

	public Transform spawnParticle;

	public bool spawnOnAwake;
	public bool beforeSpawn;
	protected float beforeSpawnElapsed;
	public float beforeSpawnDelay;

	public bool infiniteSpawn;

	public bool unlimitedSpawn;
	public float unlimitedTime;
	public float unlimitedElapsed;

	public int spawnAmount;
	protected int curSpawnCount;

	public float spawnDelay;
	protected float spawnElapsed;
	protected bool spawnFinish;

	public bool repeatable;
	protected int repeatCount;
	public int maxRepeat;
	public float repeatDelay;
	protected float repeatElapsed;

	protected bool spawnEnded;
	protected bool spawnReady;

	public bool IsActive = true;

	public BelviriaUnit target;
	public BelviriaUnit owner;

	float shootPower = 0;
	private float shootAngle = 1.57f;
	 
	protected Transform curSpawnedObject;
	
	void Start () {
		gamePool = PoolManager.Pools["Game"];
	}

	public virtual void ResetProperties () {
		beforeSpawnElapsed = 0;

		unlimitedElapsed = 0;

		curSpawnCount = 0;
		spawnFinish = false;
		spawnElapsed = 0;

		repeatCount = 0;
		repeatElapsed = 0;

		spawnEnded = false;
		spawnReady = false;
	}

	protected void ResetRepeatProperties () {
		repeatElapsed = 0;
		beforeSpawnElapsed = 0;
		unlimitedElapsed = 0;

		spawnFinish = false;
		spawnElapsed = 0;
		curSpawnCount = 0;
	}

	public void Spawn () {
		
		ResetProperties ();

		if (spawnTriggerSfx != null)
			GameResource.core.PlaySE (spawnTriggerSfx);
		
		if (spawnOnAwake) {
			// Starting the timer 0.1 s short of spawnDelay fires the first bullet about 0.1 s
			// after Spawn instead of after a full delay.
			spawnElapsed = spawnDelay - 0.1f;
		}

		spawnReady = true;

	}

	public void Activate () {
		IsActive = true;
	}

	public void Deactivate () {
		IsActive = false;
	}

	protected virtual void Update () {
		if (!spawnReady || !IsActive) {
			return;
		}

		ManageSpawnPattern ();

	}

	protected virtual void SpawnComplete () {
		spawnReady = false;
		spawnEnded = true;
		// Only emitters with a non-empty id announce completion, on a channel named after that id.
		if (id != string.Empty) {
			Messenger.Broadcast("SpawnFinish" + id, MessengerMode.DONT_REQUIRE_LISTENER);
		}

		if (spawnEndSfx != null)
			GameResource.core.PlaySE (spawnEndSfx);
	}

	protected void ManageSpawnPattern () {

		if (spawnEnded) {
			return;
		}

		//Before spawn pattern
		if (beforeSpawn && beforeSpawnDelay > 0 && beforeSpawnElapsed < beforeSpawnDelay) {
			beforeSpawnElapsed += Time.deltaTime;
			if (beforeSpawnElapsed >= beforeSpawnDelay) {
				spawnFinish = false;
			}
			return;
		}

		//Unlimited shoot: Time-based
		if (!infiniteSpawn && unlimitedSpawn && unlimitedTime > 0 && unlimitedElapsed < unlimitedTime) {
			unlimitedElapsed += Time.deltaTime;
			if (unlimitedElapsed >= unlimitedTime) {
				spawnFinish = true;
			}
		}

		//Spawn bullets
		if (!spawnFinish && spawnDelay > 0) {
			if (spawnElapsed < spawnDelay) {
				spawnElapsed += Time.deltaTime;
				if (spawnElapsed >= spawnDelay) {
					if (unlimitedSpawn) {
						SpawnBullet ();
					} else {
						SpawnBullet ();
						curSpawnCount++;
						if (curSpawnCount == spawnAmount) {
							spawnFinish = true;
						}
					}

					spawnElapsed = 0;
				}
			}
			return;
		}




		// maxRepeat counts extra rounds: with maxRepeat 2, the pattern fires three times before
		// SpawnComplete.
		if (repeatable && !spawnEnded) {
			if (repeatDelay <= 0 || repeatElapsed < repeatDelay) {
				repeatElapsed += Time.deltaTime;
				if (repeatElapsed >= repeatDelay) {
					if (repeatCount == maxRepeat) {
						SpawnComplete ();
					} else {
						repeatCount++;
						ResetRepeatProperties ();
					}
				}
			}
		} else {
			SpawnComplete ();
		}
	}

	public void SetAngle (float angle) {
		shootAngle = angle;
	}

	public void SetPower(float power) {
		shootPower = power;
	}

	/// <summary>
	/// Preloads a pool for the first bullet prefab; it relies on gamePool, which Start sets.
	/// </summary>
	public void PoolBullet(int preload) {

		if (preload > 0) {
			PrefabPool newPool = new PrefabPool (bullets [0]);
			newPool.preloadAmount = preload;
			gamePool.CreatePrefabPool (newPool);
		}
	}

	public virtual void SpawnBullet () {

		Messenger<BelviriaUnit>.Broadcast ("_BulletSpawned", owner, MessengerMode.DONT_REQUIRE_LISTENER);

		if (spawnSfx != null)
			GameResource.core.PlaySE (spawnSfx);

		if (spawnParticle != null)
			gamePool.Spawn (spawnParticle);
		
		if (bullets.Count > 0) {

			curSpawnedObject = gamePool.Spawn (bullets [0]);

			// The bullet starts at the emitter, is jittered by up to spawnRadius on each axis,
			// then pushed one unit along shootAngle. At angle 0 it appears one unit to the right.
			float x = transform.position.x;
			float y = transform.position.y;
			if (spawnRadius > 0) {
				x = x + Random.Range (-spawnRadius, spawnRadius);
				y = y + Random.Range (-spawnRadius, spawnRadius);
			}

			x += Mathf.Cos (shootAngle) * 1;
			y += Mathf.Sin (shootAngle) * 1;

			curSpawnedObject.position = new Vector3 (x, y, objectZDepth);

			if (hasRigidbody3D) {
				// Velocity is zeroed so a reused bullet starts from rest before spawnForce is
				// added.
				curSpawnedObject.GetComponent <Rigidbody> ().velocity = Vector3.zero;
				curSpawnedObject.GetComponent <Rigidbody> ().AddForce (spawnForce);
			} else if (hasRigidbody2D) {
				curSpawnedObject.GetComponent <Rigidbody2D> ().velocity = Vector2.zero;
				curSpawnedObject.GetComponent <Rigidbody2D> ().AddForce (new Vector2(spawnForce.x, spawnForce.y));
			}

			BelviriaBullet bullet = curSpawnedObject.GetComponent<BelviriaBullet> ();
			bullet.owner = owner;
			bullet.SetAngle (shootAngle);
			// The last position is the emitter's, so the bullet's first FixedUpdate heading points
			// from the emitter toward where it actually appeared.
			bullet.SetLastPos (transform.position.x, transform.position.y);
			bullet.ReInit ();
			
			GameController.core.OnBulletSpawned (bullet);

			// The launch force is shootPower along shootAngle: power 500 at angle 0 gives (500,
			// 0). Without hasRigidbody3D, the bullet must carry a Rigidbody2D.
			Vector2 shotForce = new Vector2 (Mathf.Cos(shootAngle) * shootPower, Mathf.Sin(shootAngle) * shootPower);
			if (hasRigidbody3D) {
				curSpawnedObject.GetComponent <Rigidbody> ().AddForce (shotForce);
			} else {
				bullet.GetComponent<Rigidbody2D> ().AddForce (shotForce);
			}

		}
	}
}
