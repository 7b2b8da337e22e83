using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Prey controller. It flees the player when the player is inside detection range and not
/// stealthed, and idles otherwise. When killed it pays coins, XP and hunger, then hands its respawn
/// data to SpawnManager.
/// </summary>
public class Type3NPCAnimalController : MonoBehaviour
{
	// Health Manager
	private HealthManager healthManager;
	// Hud Manager
	private EventHandler hud;
	//Experience Manager
	private ExperienceManager expManager;
	//To Spawn Object
	private PreyBO toSpawnObject;
	//Set Animation
	private Animator animalAnim;
	//Recorded pose (a copy)
	private Vector3 recordedPosition;
	private Quaternion recordedRotation;
	//Animal Object
	private GameObject animalObject;
	//Animal Transform
	private Transform animalTransform;
	//Animal Rigidbody
	private Rigidbody animalRigidbody;
	//Player Object
	private GameObject player;
	//Player Transform
	private Transform playerTransform;
	//Ray Hit to get value from Raycasting
	private RaycastHit hit;
	//Move Direction
	private Vector3 moveDirection;
	//Angle Calculation
	private Vector3 angleDifference;
	//Rotation Angle of animal
	private Quaternion rot;
	//Chase Speed
	private float chaseSpeed;
	//Canvas Group - Eat Button
	private CanvasGroup eatButtonPanel;

	//Values as Variables
	//Animal Detection Range
	private float detectionRange;
	//Animal Visible Range
	private float visibleRange;
	//Animal Hitting Range
	private float hitRange;
	//Animal Eatable Range
	private float eatRange;
	//Animal Destory Range
	private float destroyRange;
	//Animal Attribute
	private AttributeBO animalAttribute;
	//Animal Move Speed
	private float moveSpeed;
	// Look at lock interval
	private float lookAtInterval = 1f;
	// Turn Speed
	private float turnSpeed;
	// Turn Speed
	private float runTurnSpeed;
	// Last Recorded Speed
	private float lastRecordedSpeed;
	// Recorded Transform Time
	private float recordedTransformTime;

	// bool Variable for Knwing object is killed
	private bool isDead;
	// bool Variable for Knwing object is Eaten
	private bool isEaten;
	// bool exp delivered
	private bool expDelivered;
	//For Filtering Clone string
	private string removeString;
	//For Quest
	private string killedPrey;
	//Index to get cutting value
	private int index;
	// next look at timestamp
	private float lookAtTimeStamp;
	// if is in lookAtLock
	private bool lookAtLock;
	// whether the animal sound has been played
	private bool hasPlayedSound;

    private static Dictionary<string, int> dq;

    /// <summary>
    /// This needs objects tagged "Manager", "Player" and "EatButtonPanel". FindWithTag returns null
    /// when no such object exists, and the GetComponent calls here would then throw.
    /// </summary>
    void Start()
	{

		//Normalizing Animal Rotation
		gameObject.transform.rotation = Quaternion.Euler (Vector3.zero);
		//Finding health manager
		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ();
		//Finding hud
		hud = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
		//Setting the animal Object Properly
		animalObject = gameObject;
		//Substituting Transform of the animal
		animalTransform = transform;
		//removing Clone to get proper value
		removeString = "(Clone)";
		//Taking the animator of the gameobject
		animalAnim = GetComponent<Animator> ();
		//Taking the Rigibody component
		animalRigidbody = GetComponent<Rigidbody>();
		//Detect Player
		player = GameObject.FindGameObjectWithTag("Player");
		//Show eat button
		eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		//Exp Manager
		expManager = GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>();
		//Setting up Recorded pose
		recordedPosition = animalTransform.position;
		recordedRotation = animalTransform.rotation;
		//set idle true
		animalAnim.SetBool("IsIdle", true);
		//Player Transform
		playerTransform = player.transform;
		//The animal will try to run away from player if he detect the player withing this range
		detectionRange = 17.5f; // the maximum distance at which an NPC will detect a stealthed player and run away
		//The animal Is visible and Will see the player if the player withing this range
		visibleRange = 40f;
		//Hitting Range
		hitRange = 2.7f;
		//Eat Range
		eatRange = 5f;
		//Destroy Range
		destroyRange = 23f;
		//Getting animal Attribute
		animalAttribute = GameObject.FindWithTag ("Manager").GetComponent<AttributeManager> ().setAtrributes(animalObject);
		//Rotation Accuracy
		turnSpeed = 0.8f; // the speed at which chasing NPCs rotate
		//Rotation Run Accuracy
		runTurnSpeed = 1.752f; // the speed at which running NPCs rotate

		//Initializing recored Transform Timestamp
		recordedTransformTime = Time.time;
		//Dead or Alive bool variable
		isDead = false;
		//Exp Delieved or not
		expDelivered = false;
		//Eaten or not
		isEaten = false;
		//Disabling Animation until player came near a certain range
		animalAnim.enabled = false;
	}

	/// <summary>
	/// Nothing here runs once isDead is set. Ranges: the animator wakes within 40 units, and the
	/// animal flees within 17.5 units.
	/// </summary>
	void FixedUpdate()
	{
		if (isDead == false) {
			// if player is within visible range
			if (Vector3.Distance (playerTransform.position, animalTransform.position) < visibleRange) {

				if (animalAnim.enabled == false) {
					animalAnim.enabled = true;
				}

				// if player is within detection range and is not hidden, stealthed, hiding or whatever
				if (Variables.isStealth == false && Vector3.Distance (playerTransform.position, animalTransform.position) < detectionRange) {
					// The detect event is logged once per saved profile, because the flag is
					// persisted by UserPrefs.Save.
					if (!UserPrefs.didDetect) {
						SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::Detect" + gameObject.name);
						UserPrefs.didDetect = true;
						UserPrefs.Save();
					}
					// Looking Away From Player
					if (Time.time > recordedTransformTime + 20f) {
						recordedPosition = animalTransform.position;
						recordedRotation = animalTransform.rotation;
						recordedTransformTime = Time.time;
					}

					// Setting new Move Direction
					moveDirection = animalTransform.position - playerTransform.position;

					// play sound if not played yet
					if (!hasPlayedSound) {
						// The call plays only once, until setSoundState clears hasPlayedSound.
						playSound (animalObject.name);
					}
					// moveDirection must be set before this call. It points from the player to the
					// animal, so turning toward it faces away.
					escapePlayer ();
				} else {
					// player is not detected - become idle
					if (!animalAnim.GetBool ("IsIdle")) {
						// This only runs when the animal is not already idle, so the bools are not
						// rewritten every physics step.
						idleAnimation ();
					}
				}
			} else {
				if (!animalAnim.GetBool ("IsIdle")) {
					animalAnim.enabled = false;
				}
			}
		}
	}


	// Collision Delection
	void OnTriggerEnter(Collider other) {
		// The eat button appears only when the player enters the trigger of an animal that is
		// already dead.
		if (other.CompareTag("Player")) {
			if (isDead == true) {
				if (ExperienceManager.currentQuest == 0) {
					SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial::Quest1::EatMouse");
				}
				eatButtonPanel.interactable = true;
				eatButtonPanel.blocksRaycasts = true;
				eatButtonPanel.alpha = 1f;
			}
		}
	}

	// Collision Exit
	void OnTriggerExit(Collider other) {
		// This hides the eat button again when the player leaves a dead animal's trigger.
		if (other.CompareTag("Player")) {
			if (isDead == true) {
				eatButtonPanel.interactable = false;
				eatButtonPanel.blocksRaycasts = false;
				eatButtonPanel.alpha = 0f;
			}
		}
	}

	// sound state
	void setSoundState(){
		// Clearing the flag lets the next detection play the call again.
		hasPlayedSound = false;
	}

	// Method for animal basic functionality while escaping player
	private void escapePlayer()
	{
		// Initializing Animation for Run
		if (animalAnim.GetBool ("IsLocomotion") == false) {
			runAnimation ();
		}
		// If time elapsed for look at timestamp clear the look at Lock
		if (Time.time > lookAtTimeStamp + lookAtInterval) {
			// The lock lasts lookAtInterval (1 s). While it holds, lookAway is skipped so the
			// animal keeps turning away from the animal that blocked it.
			lookAtLock = false;
		}
			// raycasting from animal transform [Forward Direction]
			Vector3 forward = transform.TransformDirection (Vector3.forward);

			// This casts a 20-unit ray ahead. Tagged obstacles make the animal turn at 40 degrees
			// per second, with the direction chosen by the sign of the player-to-animal yaw
			// difference.
			if (Physics.Raycast (animalTransform.position, forward, out hit, 20f)) {

				angleDifference = UtilityFunctions.EulerAnglesBetween (player.transform.rotation, animalTransform.rotation);

			if (hit.transform != animalTransform) {
				if (hit.collider.CompareTag ("Tree") || hit.collider.CompareTag ("Rock") || hit.collider.CompareTag ("TreeTrunk") || hit.collider.CompareTag ("Boundary") || hit.collider.CompareTag ("WaterPlaneMesh")) {
					if (angleDifference.y > 0) {
						//rotate right
						transform.Rotate(0f, (Time.deltaTime * 40f), 0f);
					} else if (angleDifference.y < 0) {
						//rotate left
						transform.Rotate(0f, (Time.deltaTime * -40f), 0f);
					}
				}
			}

			// When another animal is ahead, the animal spins at 100 degrees per second and starts
			// the 1 s lock. It does not step forward this tick.
			if (hit.transform != animalTransform && (hit.collider.CompareTag ("Type1Animal") || hit.collider.CompareTag ("Type2Animal") || hit.collider.CompareTag ("Type3Animal"))) {
				if (!lookAtLock) {
					lookAtLock = true;
					lookAtTimeStamp = Time.time;
				}
				transform.Rotate (0f, (Time.deltaTime * 100f), 0f);
			} else {
				if (!lookAtLock) {
					lookAway (runTurnSpeed);
				}
				animalAnim.SetFloat ("Speed", speedCalculation());
				// The step per tick is forward * speedCalculation() * 1.875 * chaseSpeed *
				// fixedDeltaTime, since 1.5 * 1.25 = 1.875.
				animalRigidbody.MovePosition(animalTransform.position + (animalTransform.forward * speedCalculation() * 1.5f * chaseSpeed * 1.25f * Time.fixedDeltaTime));
				lastRecordedSpeed = chaseSpeed;
			} 
		} else {
			if (!lookAtLock) {
				lookAway (runTurnSpeed);
			}
			animalAnim.SetFloat ("Speed", speedCalculation());
			animalRigidbody.MovePosition(animalTransform.position + (animalTransform.forward * speedCalculation() * 1.5f * chaseSpeed * 1.25f * Time.fixedDeltaTime));
			lastRecordedSpeed = chaseSpeed;
		}

		// Quaternion.LookRotation cannot build a rotation from a zero vector, so runAway is
		// skipped in that case.
		if (moveDirection != Vector3.zero) {
			runAway ();
		}	
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);
		animalRigidbody.MovePosition(animalTransform.position + (animalTransform.forward * Constants.updatedRatSpeed * 1.5f * Time.fixedDeltaTime));
	}


	//Animation Speed For Particular Animal
	private float speedCalculation() {
		// The multiplier is 0.9 - d / 9.3, with a floor of 0.1. For example, d = 0 gives 0.9, d =
		// 4.65 gives 0.4, and any d of 7.44 or more gives 0.1.
		if (Vector3.Distance (playerTransform.position, animalTransform.position) / 9.3f < 1f) {
			float multiplier = 0.9f - Vector3.Distance (playerTransform.position, animalTransform.position) / 9.3f;
			if (multiplier < 0.1f) {
				multiplier = 0.1f;
			return multiplier;
			} else {
				return multiplier;
			}
		} else {
			return 0.1f;
		}
	}

	// Method for Idle Animation
	private void idleAnimation() {
		// Clearing IsLocomotion makes escapePlayer call runAnimation again on the next detection.
		animalAnim.SetBool ("IsWalk", false);
		animalAnim.SetBool ("IsRun", false);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", true);
	}

	// Method for Run Animation
	private void runAnimation() {
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsWalk", false);
		animalAnim.SetBool ("IsRun", true);
		animalAnim.SetBool ("IsLocomotion", true);
		animalAnim.SetFloat ("Speed", 0.6f);
	}

	// Method for Death Animation
	private void deathAnimation() {
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsWalk", false);
		animalAnim.SetBool ("IsRun", false);
		animalAnim.SetBool ("IsDeath", true);
	}


	// Animal Death Function
	public void death()
	{
		// Runs once: a later hit on the dead animal pays no more coins and grabs it no more.
		if (isDead)
			return;
		if (!UserPrefs.didKill) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay::Kill" + gameObject.name);
			UserPrefs.didKill = true;
			UserPrefs.Save ();
		}

		//update score
		hud.SetExtraScore("+"+ 25.ToString() +"$");
		UserPrefs.totalCoins += 25;

		if (!isDead) {
			QuestManager questManager = GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ();
			questManager.updateQuest (GameObject.FindGameObjectWithTag ("Referrer").GetComponent<QuestsCode> ().getAnimalCode (animalObject.name));
		}
		// Setting isDead stops FixedUpdate movement and lets the triggers show the eat button.
		isDead = true;
		deathAnimation();
		//update player Animation and Grab 
		player.gameObject.GetComponent<PlayerController>().GrabAnimal(gameObject);
		// After 2.5 s the eat bar shows, but only if the player is within 5 units.
		Invoke ("showEatBar",2.5f);
		GameObject.FindWithTag ("Manager").GetComponent<HealthManager>().hideHealthBar(animalTransform);
		StartCoroutine (healthManager.delayedKillEnemy(gameObject));
	}


	private void showEatBar(){
		if (Vector3.Distance (player.transform.position, transform.position) < 5f) {
			eatButtonPanel.alpha = 1f;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
		}
	}

	public bool getDeathStatus()
	{
		return isDead;
	}

	public void bodyBeingEaten()
	{
		// Hunger (24) is granted only once, because dissolveBody sets isEaten.
		if (!isEaten) {
			//Filling Hungry bar
			GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().hungerGain (24f);
			dissolveBody ();
		} 
	}

	private void dissolveBody()
	{
		if (!isEaten) {
			//update score
			hud.SetExtraScore("+"+ 5.ToString() +"$");
			UserPrefs.totalCoins += 5;
			// update Exp
			expManager.saveExp(2);
			hud.SetExtraXP ("+"+ 2.ToString() + "XP");
			isEaten = true;
			// toSpawnObject is filled in getHit when the animal type matched. It is handed over
			// here as respawn data.
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
			StartCoroutine (healthManager.killEnemy (animalObject));	
		}
	}
		


	/// <summary>
	/// attackFrom 0 means the player and 1 means a child. Any other value leaves health unchanged.
	/// Health is read from the child Slider, and a value below 0.02 counts as dead.
	/// </summary>
	public void getHit(int attackFrom, int childSupportID)
	{
		// If attack from player or child
		if (attackFrom == 0) {
			healthManager.reduceHealth (animalObject, attackFrom, childSupportID);
		} else if (attackFrom == 1) {
			healthManager.reduceHealth (animalObject, attackFrom, childSupportID);
		}
		// if animal health is zero
		if (GetComponentInChildren<UnityEngine.UI.Slider> ().value < 0.02f) {
			// kill animal
			death();
			// Removing clone string from gameobject name
			index = animalObject.name.IndexOf(removeString);
			// Instantiate appends "(Clone)" to the name, so "Deer(Clone)" becomes "Deer".
			string preyName = (index < 0)? animalObject.name : animalObject.name.Remove(index,removeString.Length);
			// Delivering experience by animal type
			if (preyName.Equals("Hare") && !expDelivered) {
				// expDelivered makes the XP award happen once, even if later hits call death
				// again.
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 10; 
				expManager.saveExp (8);
				hud.SetExtraXP ("+"+ 8 + "XP");
			} else if (preyName.Equals("Deer") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 7;
				expManager.saveExp (11);
				hud.SetExtraXP ("+"+ 11 + "XP");
			} else if (preyName.Equals("Fox") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 5;
				expManager.saveExp (14);
				hud.SetExtraXP ("+"+ 14 + "XP");
			} else if (preyName.Equals("Sheep") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 15;
				expManager.saveExp (10);
				hud.SetExtraXP ("+"+ 10 + "XP");
			} else if (preyName.Equals("Goat") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 14;
				GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp (16);
				hud.SetExtraXP ("+"+ 16 + "XP");
			} else if (preyName.Equals("Stag") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 13;
				expManager.saveExp (20);
				hud.SetExtraXP ("+"+ 20 + "XP");
			} else if (preyName.Equals("Wolf") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 9;
				expManager.saveExp (24);
				hud.SetExtraXP ("+"+ 24 + "XP");
			} else if (preyName.Equals("Buffalo") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 4;
				expManager.saveExp (22);
				hud.SetExtraXP ("+"+ 22 + "XP");
			} else if (preyName.Equals("Lion") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 0;
				expManager.saveExp (35);
				hud.SetExtraXP ("+"+ 35 + "XP");
			} else if (preyName.Equals("Zebra") && !expDelivered) {
				expDelivered = true; 
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 3;
				expManager.saveExp (17);
				hud.SetExtraXP ("+"+ 17 + "XP");
			} else if (preyName.Equals("Bear") && !expDelivered) {
				expDelivered = true;
				toSpawnObject = new PreyBO ();
				toSpawnObject.animalID = 2;
				expManager.saveExp (27);
				hud.SetExtraXP ("+"+ 27 + "XP");
			}
			// This hands on the last recorded pose so SpawnManager can respawn the animal there.
			toSpawnObject.animalPosition = recordedPosition;
			toSpawnObject.animalRotation = recordedRotation;
		}
	}

	// Method to Look Away from Player
	private void lookAway(float rotateSpeed)
	{
		// Only yaw is kept, so the animal stays upright. Slerp by deltaTime * rotateSpeed turns it
		// gradually; runTurnSpeed is 1.752 here, against 0.8 in runAway.
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}


	// Method to Run Away From Player
	private void runAway()
	{
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * turnSpeed);
	}


	// Play the sound of the animal

	private void playSound(string gameObjectName){
		// The flag is set before the switch, so names without a call, such as Fox, also count as
		// played.
		hasPlayedSound = true;
		string removeCloneString = "(Clone)";
		int index = gameObjectName.IndexOf (removeCloneString);
		string preyName = (index < 0)? gameObjectName : gameObjectName.Remove(index,removeCloneString.Length);
		switch (preyName) {
		case "Deer": SingeltonBase<SoundManager>.Instance.PlayPreySound (6); break;
		case "Stag": SingeltonBase<SoundManager>.Instance.PlayPreySound (14); break;
		case "Goat": SingeltonBase<SoundManager>.Instance.PlayPreySound (15); break;
		case "Sheep": SingeltonBase<SoundManager>.Instance.PlayPreySound (13); break;
		case "Hare": SingeltonBase<SoundManager>.Instance.PlayPreySound (10); break;
		}
	}

	

}
