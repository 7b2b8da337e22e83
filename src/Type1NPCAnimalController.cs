/*
 * Drives one animal each physics step from its distance to the Player-tagged object. Beyond 60
 * units it idles, otherwise it wanders, and with stealth off it chases within 12 units and attacks
 * within 5. Start caches the Manager, Player and EatButtonPanel objects and components that every
 * other method relies on. Damage arrives through getHit, which calls death once health runs out.
 * Eating a dead body then runs bodyBeingEaten and, two seconds later, dissolveBody, which grants
 * rewards, passes the spawn record to SpawnManager and removes the animal. The four Animator bools
 * are changed only through the helper methods, each of which sets one state and clears the others.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Type1NPCAnimalController : MonoBehaviour {

	HealthManager healthManager;
	PlayerController playerController;
	EventHandler hud;
	PreyBO toSpawnObject;
	Animator animalAnim;
	GameObject player;
	GameObject animalObject;
	Rigidbody animalRigidBody;
	Transform animalTransform;
	/// <summary>
	/// A copy of the animal's pose, taken at Start and then at most once per 20 seconds.
	/// </summary>
	Vector3 recordedPosition;
	Quaternion recordedRotation;
	/// <summary>
	/// Shared result for the forward raycasts in chasePlayer and casualWalk.
	/// </summary>
	RaycastHit hit;
	UnityEngine.UI.Slider healthBar;
	CanvasGroup eatButtonPanel;

	Vector3 moveDirection;
	Vector3 angleDifference;
	Vector3 tempVec;

	Quaternion rot;

	/// <summary>
	/// Set to the up axis in Start; casualWalk uses it for a constant yaw.
	/// </summary>
	Vector3 rotationY = new Vector3();

	/// <summary>
	/// Counts down on each delivered attack: 2, then 1, then 0, and the third attack resets it to 2
	/// and calls the player's getHit, so every third attack triggers it.
	/// </summary>
	int attackCount;

	/// <summary>
	/// Seconds that lookAtLock keeps the chase from turning toward the player after an obstacle
	/// turn begins.
	/// </summary>
	float lookAtInterval = 1.0f; 
	/// <summary>
	/// Distances in world units, set in Start; names containing "Mighty" get a larger attackRange
	/// and a zero eatRange.
	/// </summary>
	float visibleRange;
	float detectionRange;
	float attackRange;
	float eatRange;
	float destroyRange;

	AttributeBO animalAttribute;

	float casualWalkSpeed;
	float walkTurnSpeed;
	float runTurnSpeed;
	float attackTurnSpeed;
	float chaseSpeed;
	float recordedTransformTime;
	float lastRecordedSpeed;
	float animalBaseAttack;
	/// <summary>
	/// Chosen in Start by Constants.isType1Killable; the two Mighty values are assigned only in the
	/// killable branch and otherwise keep the float default of zero.
	/// </summary>
	float rhinoBaseAttack;
	float elephantBaseAttack;
	float MightyBearAttack;
	float MightyDinoAttack;

	bool isBoundary;
	/// <summary>
	/// Set by stopToIdle and cleared by idleToWalk; while set, FixedUpdate skips casualWalk but can
	/// still chase or attack.
	/// </summary>
	bool isStop;
	/// <summary>
	/// Keeps at most one stopToIdle pending at a time.
	/// </summary>
	bool noInvoke;
	bool isDead;
	bool isEaten;
	bool isAttack;
	/// <summary>
	/// Makes the kill XP in getHit be granted once, although later hits below the health threshold
	/// run the same check again.
	/// </summary>
	bool expDelivered;

	/// <summary>
	/// The suffix Unity appends to the names of instantiated copies.
	/// </summary>
	string removeString;
	string killedPrey;
	int index;

	bool hasPlayedSound = false;
	float lookAtTimeStamp;
	bool lookAtLock;

	// Use this for initialization
	void Start () {
		// Resets the spawn rotation to identity before the first pose is recorded.
		gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);

		// A Manager-tagged object must exist, because FindWithTag returns null and the
		// GetComponent call on it would then throw.
		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ();

		hud = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();

		animalObject = this.gameObject;

		animalTransform = this.transform;

		removeString = "(Clone)";

		animalAnim = this.GetComponent<Animator> ();

		animalRigidBody = this.GetComponent<Rigidbody> ();

		player = GameObject.FindWithTag("Player");

		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController> ();

		healthBar = this.GetComponentInChildren<UnityEngine.UI.Slider> ();

		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup>();

		recordedPosition = this.animalTransform.position;
		recordedRotation = this.animalTransform.rotation;

		animalAnim.SetBool ("IsIdle", true);

		rotationY.Set (0,1,0);

		visibleRange = 60.0f;
		detectionRange = 12.0f;
		attackRange = 5.0f;
		eatRange = 8.0f;
		destroyRange = 23f;

		if (this.name.Contains ("Mighty")) {
			attackRange = 6.0f;
			eatRange = 0.0f;
		}

		// AttributeManager builds the attribute set for this object, and the walk and run speeds
		// are copied from it.
		animalAttribute = GameObject.FindWithTag ("Manager").GetComponent<AttributeManager> ().setAtrributes (this.animalObject);

		casualWalkSpeed = animalAttribute.walkSpeed;
		chaseSpeed = animalAttribute.runSpeed;

		// Starts the 20-second pose timer checked in FixedUpdate.
		recordedTransformTime = Time.time;


		if (Constants.isType1Killable) {
			animalBaseAttack = 7.0f;
			rhinoBaseAttack = 6.0f;
			elephantBaseAttack = 7.0f;
			MightyBearAttack = 7.0f;
			MightyDinoAttack = 5.0f;
		}else {
			animalBaseAttack = 40.0f;
			rhinoBaseAttack = 50.0f;
			elephantBaseAttack = 50.0f;
		}

		walkTurnSpeed = 0.15f;
		runTurnSpeed = 0.9f;
		attackTurnSpeed = 1.25f;

		isStop = false;
		noInvoke = false;
		isDead = false;
		isAttack = false;
		isEaten = false;

		attackCount = 2;

	}

	void FixedUpdate () {

		// Dead animals take no further action here; death, eating and removal run through invokes
		// and coroutines.
		if (!isDead) {
			// Out of range, the sound flag is cleared so the movement sound plays again when the
			// player next comes within 60 units.
			if (Vector3.Distance (player.transform.position, animalTransform.position) < visibleRange) {
				
				if (!animalAnim.enabled) {

				}

				// The pose is copied again every 20 seconds.
				if (Time.time > recordedTransformTime + 20f) {
					recordedPosition = this.animalTransform.position;
					recordedRotation = this.animalTransform.rotation;
					recordedTransformTime = Time.time;
				}

				// Vector from the animal to the player; lookAtPlayer turns along it.
				moveDirection = player.transform.position - animalTransform.position;

				if (!hasPlayedSound) {
					playSound (animalObject.name);			
					hasPlayedSound = true;
				}

				// Stealth disables detection entirely. The first detection is logged once and
				// saved, so it is not repeated in later sessions.
				if (!Variables.isStealth && Vector3.Distance (player.transform.position, animalTransform.position) < detectionRange) {

					if (!UserPrefs.didDetect) {
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::Detect" + gameObject.name);
						UserPrefs.didDetect = true;
						UserPrefs.Save ();
					}

					if (Vector3.Distance (player.transform.position, animalTransform.position) < attackRange) {

						// While the menu is available, the animal stands idle and does nothing
						// else this step.
						if (!Constants.isMenuAvailable) {
							attackPlayer ();
						} else {
							if (!animalAnim.GetBool ("IsIdle")) {
								idleAnimation ();
							}
							return;
						}
					} else {
						chasePlayer ();
					}


				} else if (!isStop) {
					casualWalk ();
				}

			} else {
				
				hasPlayedSound = false;

				if (!animalAnim.GetBool ("IsIdle")) {
					idleAnimation ();
				}
			}
		}
	}

	/// <summary>
	/// Makes the panel visible, clickable and able to receive raycasts.
	/// </summary>
	void ShowEatPanel () {
		eatButtonPanel.interactable = true;
		eatButtonPanel.blocksRaycasts = true;
		eatButtonPanel.alpha = 1.0f;
	}

	void OnTriggerEnter (Collider other){

		if (other.CompareTag ("Player") && isDead) {
			// An already interactable panel schedules nothing further.
			if (!eatButtonPanel.interactable) {
				// The panel appears 15.5 s after the player enters the trigger of a dead animal,
				// unless the player leaves first.
				Invoke ("ShowEatPanel", 15.5f);
			}
		}

	}

	void OnTriggerExit (Collider other) {
		if (other.CompareTag ("Player") && isDead) {
			// Cancels a pending ShowEatPanel so the panel cannot appear after the player has left.
			CancelInvoke ("ShowEatPanel");
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0.0f;
		}
	}

	/// <summary>
	/// Only turns toward the player and starts the attack animation; the damage itself is applied
	/// through deliverAttackType1.
	/// </summary>
	void attackPlayer () {

		lookAtPlayer (attackTurnSpeed);

		if (!animalAnim.GetBool ("IsAttack")) {
			attackAnimation ();
		}
	}

	void chasePlayer () {
		
		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		// The lock expires lookAtInterval seconds after it was set.
		if (Time.time > lookAtTimeStamp + lookAtInterval) {
			lookAtLock = false;
		}

		// A 6-unit forward probe finds another animal's collider, skipping the animal's own
		// transform.
		if (Physics.Raycast (animalTransform.position, this.transform.forward, out hit, 6.0f)) {

			// When blocked by another animal, it yaws at 100 degrees per second without moving
			// forward, and the lock stops lookAtPlayer from turning it back for one second.
			if (hit.transform != animalTransform && ( 
				hit.collider.CompareTag("Type1Animal") || 
				hit.collider.CompareTag("Type2Animal") || 
				hit.collider.CompareTag("Type3Animal")
			)) {

				if (!lookAtLock) {
					lookAtLock = true;
					lookAtTimeStamp = Time.time;
				}

				this.transform.Rotate (0, Time.deltaTime * 100f, 0);

			}else {
			
				if (!lookAtLock) {
					lookAtPlayer (runTurnSpeed);
				}
				animalAnim.SetFloat ("Speed", speedCalculation ());
				// Step length is speedCalculation times chaseSpeed times fixedDeltaTime; for
				// example, 0.4 × 10 × 0.02 gives 0.08 units.
				animalRigidBody.MovePosition (animalTransform.position + animalTransform.forward * speedCalculation () * chaseSpeed * Time.fixedDeltaTime);
				lastRecordedSpeed = chaseSpeed;
			}


		} else {

			if (!lookAtLock) {
				lookAtPlayer (runTurnSpeed);
			}
			animalAnim.SetFloat ("Speed", speedCalculation ());
			animalRigidBody.MovePosition (animalTransform.position + animalTransform.forward * speedCalculation () * chaseSpeed * Time.fixedDeltaTime);
			lastRecordedSpeed = chaseSpeed;
		}

	}

	void casualWalk () {

		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		// A Speed of 0 selects the walking end of the locomotion blend.
		animalAnim.SetFloat ("Speed", 0.0f);

		Vector3 fwd = this.transform.TransformDirection (Vector3.forward);

		// Obstacles within 20 units ahead turn the animal at 60 degrees per second until the probe
		// clears.
		if (Physics.Raycast (animalTransform.position, fwd, out hit, 20.0f)) {

			if (hit.transform != animalTransform) {

				if (hit.collider.CompareTag ("Tree") ||
					hit.collider.CompareTag ("Rock") ||
					hit.collider.CompareTag ("TreeTrunk") ||
					hit.collider.CompareTag ("Boundary")) {

					this.transform.Rotate (0, Time.deltaTime * 60f, 0);
				}
			}


		}

		moveDirection = new Vector3 (moveDirection.x, 0, moveDirection.z);

		animalRigidBody.MovePosition (animalTransform.position + animalTransform.forward * casualWalkSpeed * Time.fixedDeltaTime);

		// Adds walkTurnSpeed, 0.15 degrees, of yaw on every physics step, so the wander follows an
		// arc of about 7.5 degrees per second at 50 steps per second.
		animalRigidBody.MoveRotation (
			animalTransform.rotation * 
			Quaternion.Euler(rotationY.normalized * walkTurnSpeed)
		);

		// Six seconds after wandering starts, the animal stops; noInvoke prevents these timers
		// from stacking.
		if (!noInvoke) {
			Invoke ("stopToIdle", 6);
			noInvoke = true;
		}
	}

	void idleAnimation () {

		animalAnim.SetBool ("IsIdle", true);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
	}

	void locomotionAnimation () {
		animalAnim.SetBool ("IsLocomotion", true);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
	}

	void attackAnimation () {

		animalAnim.SetBool ("IsAttack", true);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
	}

	void deathAnimation () {
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsDeath", true);
	}

	/// <summary>
	/// The isDead guard makes repeat calls from getHit do nothing. The first call grants 75 coins,
	/// shows +5XP, updates the quest for this animal's code and starts HealthManager's delayed
	/// removal.
	/// </summary>
	public void death () {

		if (!isDead) {

			if (!UserPrefs.didKill) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::Kill" + gameObject.name);
				UserPrefs.didKill = true;
				UserPrefs.Save ();
			}

			hud.SetExtraScore("+" + 75.ToString() + "$");
			UserPrefs.totalCoins += 75;

			hud.SetExtraXP("+5XP");

			healthManager.hideHealthBar (this.animalTransform);
			isDead = true;

			deathAnimation ();

			QuestManager questManager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<QuestManager> ();

			questManager.updateQuest (GameObject.FindGameObjectWithTag ("Referrer").GetComponent<QuestsCode> ().getAnimalCode (animalObject.name));

			// Mighty animals never offer the eat bar.
			if (!this.name.Contains ("Mighty")) {
				Invoke ("showEatBar", 2.5f);
			}

			StartCoroutine (healthManager.delayedKillEnemy (this.gameObject));

		}

	}

	void showEatBar () {
		// The bar is shown only if the player is within 7 units when the 2.5-second delay ends.
		if (Vector3.Distance (player.transform.position, this.transform.position) < 7f) {
			eatButtonPanel.alpha = 1.0f;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
		}

	}

	public bool getDeathStatus () {
		return isDead;
	}

	/// <summary>
	/// isEaten is set only in dissolveBody; while that dissolve is pending, a repeated call
	/// grants no more hunger and queues no other dissolve.
	/// </summary>
	public void bodyBeingEaten () {

		if (!isEaten && !IsInvoking ("dissolveBody")) {
			GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().hungerGain (28f);
			Invoke ("dissolveBody", 2);
		}
	}

	/// <summary>
	/// Grants 20 coins and saves 5 XP, then hands toSpawnObject, built in getHit, to SpawnManager
	/// and starts the removal coroutine.
	/// </summary>
	void dissolveBody () {
		if (!isEaten) {
			hud.SetExtraScore ("+" + 20.ToString () + "$");
			UserPrefs.totalCoins += 20;

			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (5);

			hud.SetExtraXP ("+" + 5.ToString () + "XP");

			isEaten = true;
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);

			StartCoroutine (healthManager.killEnemy (this.animalObject));
		}
	}

	void stopToIdle () {

		isStop = true;
		noInvoke = false;

		idleAnimation ();

		// Random.Range with ints excludes the maximum, so this adds 1 or 2 and the idle lasts 6 or
		// 7 seconds.
		Invoke ("idleToWalk", 5 + UnityEngine.Random.Range(1, 3));
	}

	void idleToWalk () {

		locomotionAnimation ();

		animalAnim.SetFloat ("Speed", 0.0f);

		// noInvoke was already cleared in stopToIdle, so the next casualWalk schedules a new stop.
		isStop = false;
	}

	/// <summary>
	/// Keeps only the yaw, so the animal never pitches toward the player. Each step it moves
	/// deltaTime × rotateSpeed of the remaining angle, for example 0.02 × 0.9 = 1.8 percent.
	/// </summary>
	void lookAtPlayer (float rotateSpeed) {
		rot = Quaternion.LookRotation (moveDirection);

		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}

	/// <summary>
	/// Only attackFrom values 0 and 1 reduce health, but the slider check still runs for any value.
	/// </summary>
	public void getHit (int attackFrom, int supportChildID) {

		if (attackFrom == 0) {
			healthManager.reduceHealth (animalObject, attackFrom, supportChildID);
		}else if (attackFrom == 1) {
			healthManager.reduceHealth (animalObject, attackFrom, supportChildID);
		}

		// A child Slider value below 0.02 counts as dead.
		if (this.GetComponentInChildren<UnityEngine.UI.Slider>().value < 0.02f) {

			death ();

			index = animalObject.name.IndexOf(removeString);
            // For example, "Bear(Clone)" becomes "Bear"; names without the suffix are used as they
            // are.
            string cleanString = (index < 0) ? animalObject.name : animalObject.name.Remove(index, removeString.Length);

            // Each species sets its own kill XP and spawn asset ID: Bear 27, Rhino 47, Elephant
            // 42, Velociraptor 25 and Sabertooth 30.
            if (cleanString.Equals ("Bear") && !expDelivered) {
				expDelivered = true;

				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = (int)TYPE1RECOURCES.BEARASSET;

				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (27);
				hud.SetExtraXP ("+" + 27 + "XP");

			}else if (cleanString.Equals ("Rhino") && !expDelivered) {
				expDelivered = true;

				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = (int)TYPE2RECOURCES.RHINOASSET;

				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (47);
				hud.SetExtraXP ("+" + 47 + "XP");

			}else if (cleanString.Equals ("Elephant") && !expDelivered) {
				expDelivered = true;

				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = (int)TYPE2RECOURCES.ELEPHANTASSET;

				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (42);
				hud.SetExtraXP ("+" + 42 + "XP");

			}else if (cleanString.Equals ("Velociraptor") && !expDelivered) {
				expDelivered = true;

				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = (int)TYPE3RECOURCES.VELOCIRAPTORTYPE1ASSET;
				expDelivered = true;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (25);
				hud.SetExtraXP ("+" + 25 + "XP");

			}else if (cleanString.Equals ("Sabertooth") && !expDelivered) {
				expDelivered = true;

				toSpawnObject = new PreyBO();
				toSpawnObject.animalID = (int)TYPE3RECOURCES.SABERTOOTHTYPE1ASSET;
				expDelivered = true;
				GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (30);
				hud.SetExtraXP ("+" + 30 + "XP");
			}

			// The spawn record takes the last recorded pose.
			if (!this.name.Contains ("Mighty") && toSpawnObject != null)
			{
				toSpawnObject.animalPosition = recordedPosition;
				toSpawnObject.animalRotation = recordedRotation;
			}


		}

	}

	public void deliverAttackType1 () {
		// Damage applies only while the player is alive and within 8 units.
		if (!playerController.getDeathStatus () && Vector3.Distance (player.transform.position, animalTransform.position) < 8f) {

			if (animalObject.name.Contains ("Rhino")) {
				// Damage is base + 1.5 × currentExpLevel + 5 × questIterations. For a killable
				// rhino at level 4 with one iteration, that is 6 + 6 + 5 = 17.
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (rhinoBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + (UserPrefs.questIterations * 5));
			} else if (animalObject.name.Contains ("Elephant")) {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (elephantBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + (UserPrefs.questIterations * 5));
			} else if (animalObject.name.Contains ("MightyBear")) {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (MightyBearAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + (UserPrefs.questIterations * 5));
			} else if (animalObject.name.Contains ("Velociraptor")) {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (MightyDinoAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + (UserPrefs.questIterations * 5));
			} else {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + (UserPrefs.questIterations * 5));
			}

			Variables.hitTime = Time.time;

			if (attackCount > 0) {
				attackCount--;
			} else {
				attackCount = 2;
				player.GetComponent<PlayerController> ().getHit ();
			}
		}

	}

	void isAttackFalse () {
		isAttack = false;
	}

	/// <summary>
	/// Speed falls as the player gets closer to 9.3 units and is clamped to a floor of 0.1. At a
	/// distance of 0 it is 0.9, at 5 it is about 0.36, and from 7.44 outward it is 0.1.
	/// </summary>
	float speedCalculation () {

		float computedSpeed = 0.0f;

		if (Vector3.Distance (player.transform.position, animalTransform.position) / 9.3f < 1.0f) {

			computedSpeed = 0.9f - Vector3.Distance (player.transform.position, animalTransform.position) / 9.3f;

			if (computedSpeed < 0.1f) {
				computedSpeed = 0.1f;
				return computedSpeed;
			}

			return computedSpeed;
		}

		return 0.1f;
	}

	void playSound (string gameObjectName){

		// "(Clone)" is removed, so an instanced name matches its species case.
		string removeString = "(Clone)";

		int index = gameObjectName.IndexOf(removeString);
        string cleanString = (index < 0) ? gameObjectName : gameObjectName.Remove(index, removeString.Length);

        // Names with no case here, Sabertooth included, play no sound.
        switch (cleanString) {
		case "Lion":
			SingeltonBase<SoundManager>.Instance.PlayPreySound((int)TYPE1PREYSOUND.LIONMOVING);
			break;

		case "Bear":
			SingeltonBase<SoundManager>.Instance.PlayPreySound((int)TYPE1PREYSOUND.BEARWALKING);
			break;

		case "Rhino":
			SingeltonBase<SoundManager>.Instance.PlayPreySound((int)TYPE2PREYSOUND.RHINOMOVING);
			break;

		case "Elephant":
			SingeltonBase<SoundManager>.Instance.PlayPreySound((int)TYPE2PREYSOUND.ELEPHANTMOVING);
			break;
		
		case "Velociraptor":
			SingeltonBase<SoundManager>.Instance.PlayPreySound((int)TYPE3PREYSOUND.VELOCIRAPTORMOVING);
			break;

		default:
			break;

		}

	}

}
