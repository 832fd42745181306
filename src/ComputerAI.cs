/*
 * Plays an AI player's turn by driving GameController's aim and shot inputs. While the game is
 * started and isThisAITurn is set, Update finds the human unit and raycasts along playerSight
 * until it is sighted. On sighting, findObstacleHeight reads the wind, picks a preferred angle,
 * shifts the charge-time window and keeps pressing angle up. SearchingAngle checks the obstacle
 * ray; when a shot is allowed, tryToCharge charges and tryToShoot releases after a random hold.
 * minChargeTime and maxChargeTime are shared across these steps and reset to 2 and 2.5 s after
 * each charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComputerAI : MonoBehaviour {

	public Transform playerSight;
	Ray2D playerSightRay;
	public BelviriaPlayer thisAIPlayer;
	BelviriaUnit thisVehicle;
	BelviriaUnit playerUnit;
	GameController gc;
	public int curObstacleAngle = 30;
	public Transform sightedUnit;
	Ray2D obstacleSightRay;
	public Transform obstacleSight;
	public Transform obstacleFromUnit;
	float windAngle;
	float windPower;

	float maxChargeTime = 2.5f;
	float minChargeTime = 2f;

	public float maxObstacleHeight;
	int preferedAngle;

	public float distanceXFromTarget;

	bool isPredicting;

	public int type;

	public bool isAITurn, isThisAITurn, isActive, isReadyToShoot,
		isThereAnyObstacles, isAlreadyShooting, isSearchingAngle;

	void Awake () {

		GameObject findGameController = GameObject.Find ("Game Controller");
		gc = findGameController.GetComponent<GameController> ();
		thisVehicle = thisAIPlayer.curUnit;

	}

	void Start () {
	}

	void Update () {

		// A fresh SearchingAngle coroutine starts every frame of the turn; isAlreadyShooting keeps
		// them from starting more than one charge.
		if (gc.IsGameStarted && isThisAITurn) {

			if (playerUnit) {
				playerSight.LookAt (playerUnit.transform);
			} else {
				seekPlayerAmongUnits ();
			}

			if (!sightedUnit) {
				findPlayerPosition ();
			} else {
				distanceXFromTarget = Mathf.Abs (sightedUnit.position.x - transform.position.x);
			}

			StartCoroutine (SearchingAngle ());

		}

	}

	void seekPlayerAmongUnits () {
		
		if (!playerUnit) {

			// The last non-AI player in allPlayers wins, since each match overwrites playerUnit.
			foreach (BelviriaPlayer player in gc.allPlayers) {
				if (!player.isAI) {
					playerUnit = player.curUnit;
				}
			}

		}


	}


	void findPlayerPosition () {
		
		playerSightRay = new Ray2D ((Vector2)playerSight.position, (Vector2)playerSight.forward);
		// Update's LookAt turned playerSight toward the human unit, so its forward axis is the
		// line of sight. Once the unit is hit, sightedUnit is set and Update stops calling this
		// method, so findObstacleHeight starts once per sighting.
		RaycastHit2D[] hitUnits = Physics2D.RaycastAll (playerSightRay.origin, playerSight.forward);

		foreach (RaycastHit2D targetUnit in hitUnits) {

			if (targetUnit.transform.gameObject == playerUnit.gameObject) {
				sightedUnit = targetUnit.transform;

				obstacleSight.eulerAngles = new Vector3 (0, 0, 0);
				thisVehicle.SetAngleBarDegree (0);

				StartCoroutine (findObstacleHeight ());
			}

			// Any Ground hit on the ray is recorded as an obstacle.
			if (targetUnit.transform.gameObject.tag == "Ground") {
				isThereAnyObstacles = true;
				obstacleFromUnit = targetUnit.transform;
			}


		}

	}


	IEnumerator findObstacleHeight () {

		BelviriaWindMgr windMgr = gc.windMgr;
		windPower = windMgr.curPower;
		windAngle = windMgr.curAngle;

		print (windAngle + " == " + windPower);

		// The wind angle is matched by exact float equality against a fixed set of values, and the
		// final else covers any other. Within each case, wind power bands and horizontal distance
		// pick preferedAngle and a PredictPower adjustment. A case that sets no preferedAngle
		// keeps the previous value.
		if (windAngle == -2.355f) {
			
			if (windPower <= 10) {
				preferedAngle = 20;

				if (distanceXFromTarget < 7) {
					preferedAngle = 20;
					PredictPower (0.8f, 0.8f, 1.3f, 1);
				} else {
					minChargeTime -=0.5f;
					maxChargeTime -=1;
					PredictPower (0, 0, 1.3f, 1);
				}

			} else if (windPower >= 7 && windPower < 10) {
				preferedAngle = 30;
				if (distanceXFromTarget < 15) {
					PredictPower (1.0f, 1.0f, 2, 1);
				} else {
					minChargeTime -= 1f;
					maxChargeTime -= 1.5f;
					PredictPower (1.2f, 1.2f, 1.3f, 1);
				}
			} else if (windPower >= 10 && windPower < 20) {
				preferedAngle = 30;
				if (distanceXFromTarget < 15) {
					PredictPower (0.5f, 0.5f, 2, 1);
				} else {
					minChargeTime -= 1f;
					maxChargeTime -= 1.5f;
					PredictPower (1.2f, 1.2f, 1.3f, 1);
				}
			} else if (windPower >= 20) {
				preferedAngle = 40;
				if (distanceXFromTarget < 15) {
					PredictPower (0.3f, 0.3f, 2.8f, 2);
				} else {
					minChargeTime -= 1;
					maxChargeTime -= 1.5f;
					PredictPower (0.3f,0.3f, 1.3f,1);
				}
			}

		}

		else if (windAngle == 2.355f) {

			if (windPower <= 10) {
				preferedAngle = 30;
				if (distanceXFromTarget < 15) {
					PredictPower ( 0.8f, 0.8f, 1.3f, 1);
				} else {
					PredictPower ( 0.8f, 0.8f, 1.3f, 1 );
				}

			} else if (windPower >= 10 && windPower < 20) {
				preferedAngle = 30;
				if (distanceXFromTarget < 15) {
					PredictPower ( 0.5f, 0.5f, 1.4f ,1);
				} else {
					minChargeTime -= 0.5f;
					maxChargeTime -= 0.5f;
					PredictPower ( 0.8f, 0.8f, 1.3f, 1);
				}
			} else if (windPower >= 20) {

				if (distanceXFromTarget < 15) {
					preferedAngle = 30;
					PredictPower ( 0.3f, 0.3f, 2.3f , 2);
				} else {
					minChargeTime -= 0.3f;
					maxChargeTime -= 0.3f;
					PredictPower ( 0.3f, 0.3f, 2.3f , 2);
				}
			}
		}

		else if (windAngle == 0.785f) {

			if (windPower > 10 && windPower <= 15) {
				preferedAngle = 42;
				if (distanceXFromTarget < 15) {

					PredictPower ( 0.8f, 0.8f, 1.7f, 1);
				} else {
					PredictPower ( 1.3f, 1.4f, 1.7f, 1);
				}
			}

			else if (windPower > 15) {

				if (distanceXFromTarget < 15) {
					PredictPower ( 1.2f, 1.2f, 1, 1);
				} else {
					PredictPower ( 1.3f, 1.4f, 1.7f, 1);
				}
			} else if (windPower <= 10) {
				preferedAngle = 42;
				if (distanceXFromTarget < 15) {
					PredictPower ( 1, 1, 1, 1);
				} else {
					PredictPower ( 1, 1, 1.7f , 1);
				}
			}
		}

		else if (windAngle == -0.785f) {
			preferedAngle = 42;
			if (windPower >= 10 && windPower <= 15) {

				if (distanceXFromTarget < 15) {
					preferedAngle = 45;
					PredictPower ( 1.2f, 1.2f, 1.4f, 1 );
				} else {
					PredictPower ( 0.5f, 0.5f, 1.7f , 1);
				}
			}

			else if (windPower > 15) {
				if (distanceXFromTarget < 15) {
					PredictPower ( 1, 1, 1.3f, 1 );
				} else {
					PredictPower ( 1, 1, 1.7f, 1 );
				}
			}

			else if (windPower < 10) {

				if (distanceXFromTarget < 15) {
					PredictPower (0.8f, 0.8f, 1.3f, 1);
				} else {
					PredictPower (0.8f, 0.8f, 1.7f, 1);
				}
			}
		}

		else if (windAngle == -1.57f) {
			if (windPower >= 10) {
				if (distanceXFromTarget < 15) {

					preferedAngle = 40;
					PredictPower ( 0.6f, 0.6f, 2, 1 );
				} else {
					PredictPower ( 0.6f, 0.6f, 1.7f,1);
				}
			} else {

				if (distanceXFromTarget < 15) {
					preferedAngle = 30;
					PredictPower ( 1, 1, 1.3f , 1);
				} else {
					PredictPower (1, 1, 1.7f, 1);
				}
			}
		}

		else if (windAngle == 0) {

			if (windPower >= 10) {

				if (distanceXFromTarget < 15){
					preferedAngle = 50;
					PredictPower ( 1.4f, 1.4f, 1.5f, 1);
				}
				else {
					PredictPower ( 1.4f, 1.4f, 1.7f, 1 );
				}
			} else {

				if (distanceXFromTarget < 15) {
					PredictPower ( 1.2f, 1.2f, 1.8f, 1 );
				} else {
					// Example: wind power 5 at distance 20 subtracts 1.2 from each end, leaving
					// the window at 0.8 to 1.3 s from the 2 to 2.5 s defaults.
					PredictPower ( 1.2f, 1.2f, 1.7f, 1);
				}
			}
		}

		else {
			
			if (windPower >= 10) {
				if (distanceXFromTarget < 15) {
					preferedAngle = 30;
					PredictPower ( 0.3f, 0.3f, 1.2f , 1);

				} else {
					PredictPower ( 1.5f, 1.5f, 1.7f, 1);
				}
			} else {
				if (distanceXFromTarget < 15) {
					PredictPower ( 0.8f, 0.8f, 1.5f, 1 );
				} else {
					PredictPower ( 0.9f, 0.9f, 1.7f, 1);
				}
			}
		}
			

		// After a 1.5 s pause the angle is pressed up every 0.5 s until tryToShoot cancels the
		// repeat.
		yield return new WaitForSeconds (1.5f);
		InvokeRepeating ("AngleUp", 0, 0.5f);

	}

	void AngleUp () {
		gc.AngleUp ();
	}

	void ReleaseAnglePress () {
		gc.AngleUpRelease ();
	}

	IEnumerator SearchingAngle () {

		// The one-frame wait means several of these coroutines can be pending at once, since
		// Update starts one each frame.
		yield return null;
		isActive = true;
		obstacleSightRay = new Ray2D ((Vector2)obstacleSight.position, (Vector2)obstacleSight.right);

		RaycastHit2D hit = Physics2D.Raycast (obstacleSight.position, obstacleSightRay.direction);
		Debug.DrawLine (obstacleSightRay.origin, obstacleSightRay.GetPoint (15));
		Debug.DrawRay (obstacleSightRay.origin, obstacleSightRay.direction * 15, Color.red);

		if (hit.collider != null) {

			print (hit.transform.gameObject);

			// A direct hit on the human unit fires only at very close range, with the charge
			// window reset to its defaults.
			if (hit.transform.gameObject == playerUnit.gameObject) {
				if (distanceXFromTarget < 1.5f && !isAlreadyShooting) {
					minChargeTime = 2f;
					maxChargeTime = 2.5f;
					StartCoroutine (tryToCharge (1));
					isAlreadyShooting = true;
				}
			} else {
				obstacleFromUnit = hit.transform;
				isThereAnyObstacles = true;
			}
		} else {

			// With a clear line, shooting begins once the controller's angle passes preferedAngle;
			// type 1 AIs also need it above 30.
			if (gc.curShootAngle > preferedAngle && !isAlreadyShooting) {
				if (type == 1 && gc.curShootAngle > 30) {
					StartCoroutine ( tryToCharge(1) );
					isAlreadyShooting = true;
				} else if (type !=1 ) {
					StartCoroutine (tryToCharge (1));
					isAlreadyShooting = true;
				}
			}
		}
	}




	void PredictPower (float minChargeDiff, float maxChargeDiff, float stopDelay, int type) {

		// This type parameter hides the field: 1 shortens both ends of the window, 2 lengthens
		// them, and any other value leaves it unchanged.
		if (type == 1) {

			minChargeTime -= minChargeDiff;
			maxChargeTime -= maxChargeDiff;

		} else if (type == 2) {

			minChargeTime += minChargeDiff;
			maxChargeTime += maxChargeDiff;
		}

	}

	IEnumerator tryToCharge (float time) {

		yield return new WaitForSeconds (time);
		gc.ChargePower ();
		// For type 1 AIs, a minimum under 0.7 s is raised to 1 s, then padded by 0.6 s or 0.3 s
		// depending on the wind angle. Continuing the example, 0.8 becomes 1.1, so the shot is
		// held 1.1 to 1.3 s.
		if (type == 1) {
			if (minChargeTime < 0.7f) {
				minChargeTime = 1f;
			}
			if (windAngle == 3.14f) {
				minChargeTime += 0.6f;
			} else {
				minChargeTime += 0.3f;
			}
		}
		// tryToShoot receives the window as arguments, so restoring the defaults right after does
		// not affect it.
		StartCoroutine (tryToShoot (minChargeTime, maxChargeTime));

		//Restore
		minChargeTime = 2f;
		maxChargeTime = 2.5f;

	}

	IEnumerator tryToShoot (float min, float max) {

		print (minChargeTime + ", " + maxChargeTime);
		// Stopping the repeating AngleUp and releasing the angle button freezes the aim before the
		// random hold.
		CancelInvoke ();
		ReleaseAnglePress ();
		float range = Random.Range (min, max);

		yield return new WaitForSeconds (range);
		gc.ReleaseShoot ();
		gc.AngleUpRelease ();
		CancelInvoke ();
		// StopAllCoroutines also ends any pending SearchingAngle coroutines on this component.
		StopAllCoroutines ();
	}

	void StopAction () {
		StopAllCoroutines ();
		CancelInvoke ();
	}

	void Move (int type) {
	}

}
