/*
 * Drives the player animal each physics step from a mobile joystick, choosing normal or stealth
 * movement, moving and turning the Rigidbody by how far the stick is pushed, and switching
 * animation, sound state, HUD run status and the support animals' run flags along the way. Timed
 * actions (hit, drink, eat, attack, grab) set busy or grab flags that block movement; Invoke calls
 * to setFree, SetFreeGrab or ResetButtingHead clear them later. Trigger callbacks collect
 * power-ups, and staying in water adds throttled splash effects and sound. Start must run first,
 * since it fills every reference and speed the other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Summary:
/// ========
/// Handle player's/fox's overall controls, animations, stats, sound and HUD
/// </summary>
public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Read as a 2D position: x steers and y drives forward (positive) or backward (negative), with
	/// small dead zones around zero in navigation and stealthNavigation.
	/// </summary>
	private EasyMobileJoystick joyStick;
	private EventHandler HUDMenu;
	private PlayerAnimationController playerAnimationController;
	private Transform playerTransform;
	private Rigidbody playerRigidBody;
	
	/// <summary>
	/// emptyBody is the object LateUpdate slides between its original and attacking local
	/// positions; the support animals are looked up by tag.
	/// </summary>
	private GameObject emptyBody,supportAnimal1,supportAnimal2,manager;

	/// <summary>
	/// Only touched when the matching UserPrefs support flag is set, as in setSupportWalk and
	/// setSupportRun.
	/// </summary>
	private SupportController supportController1,supportController2;
	
	private CanvasGroup eatButtonPanel;
	private ParticleSystem runningEffect1,runningEffect2;
	private GameObject sleepEffect,levelUpEffect,waterSplashEffect,attackBuffEffect,stealth1UpEffect,SwallowEffect;
	
	private Vector3 rotationY;
	/// <summary>
	/// Move speeds are units per second, multiplied by Time.deltaTime and by the absolute stick y
	/// in the navigation methods. Turn speeds are degrees per physics step, times the
	/// UtilityFunctions.scale factor, because Quaternion.Euler takes degrees and they are not
	/// multiplied by deltaTime.
	/// </summary>
	private float speedAdjust,waterSplashRunInterval,waterSplashWalkInterval,waterSplashTimeStamp,waterSplashHeight,attackRadius,eatRadius,runSpeed,walkSpeed,backWalkSpeed,stealthWalkSpeed,walkTurnSpeed,runTurnSpeed;
	private float hitTime;
	/// <summary>
	/// Minimum seconds between splash sounds while running in water, and the time the last one was
	/// triggered.
	/// </summary>
	private float waterSplashSoundPlayTime,waterSplashSoundTimeStamp;
	/// <summary>
	/// isBusy blocks both movement modes and new actions; isGrab blocks only normal movement.
	/// isStartedRunning and isStartedIdle make each sound state change and volume fade start once
	/// per transition rather than every step.
	/// </summary>
	private bool isLevelFinished,isBusy,isGrab,isRun,isAttack,isEat, isDrink,isdead,isSupportRun, changeEmptyBody,isStartedRunning,isStartedIdle,isOnWater;

	/// <summary>
	/// Attacks set this to true and movement sets it back to false; LateUpdate reads it to choose
	/// emptyBody's target position.
	/// </summary>
	public bool ChangeEmptyBody { get { return changeEmptyBody; } set { changeEmptyBody = value; } }//just to use animation bettter
	/// <summary>
	/// The attacking position is a fixed offset set in Start; the original pose is captured from
	/// the scene at the end of Start.
	/// </summary>
	private Vector3 emptyBodyAttackingPosition;
	private Quaternion emptyBodyAttackingRotation;
	private Vector3 emptyBodyOriginalPosition;
	private Quaternion emptyBodyOriginalRotation;

	private float upPosition;
	/// <summary>
	/// Shared by eatAnimal and GrabAnimal, which both overwrite it, and by ResetButtingHead, which
	/// releases whatever it holds and then nulls it.
	/// </summary>
	private GameObject eatObject;

	void Awake () {

	}

	void Hide(){
	}

	void Start () {

		Invoke ("Hide", 0.0015f);
		// The design event is logged only while the static flag is false; setting it first stops
		// later Start calls from logging again.
		if (!Constants.PlayFirstTime) {
			Constants.PlayFirstTime = true;
			GAManager.Instance.LogDesignEvent ("Tutorial::LevelStartFirstTime");		
		}

		// These lookups go by tag, name or child name, so each object must exist when Start runs;
		// a missing one makes the chained GetComponent call throw a NullReferenceException.
		joyStick = GameObject.FindWithTag ("Joystick").GetComponent <EasyMobileJoystick>();
		playerAnimationController = GetComponent <PlayerAnimationController>();
		playerTransform = transform;
		playerRigidBody = GetComponent <Rigidbody>();
		this.runningEffect1 =transform.FindChild("DustEffectFront").GetComponent<ParticleSystem>();
		this.runningEffect2 =transform.FindChild("DustEffectBack").GetComponent<ParticleSystem>();
		this.sleepEffect = (GameObject)Resources.Load ("Effects/SleepEffect");
		this.attackBuffEffect=(GameObject)Resources.Load ("Effects/AttackBuffEffect");
		this.waterSplashEffect=(GameObject)Resources.Load ("Effects/WaterSplashEffect");
		this.levelUpEffect=(GameObject)Resources.Load ("Effects/LevelUpEffect");
		this.stealth1UpEffect=(GameObject)Resources.Load ("Effects/Stealth1UpEffect");
		emptyBody = GameObject.Find ("EmptyBody");
		SwallowEffect = GameObject.FindGameObjectWithTag("SwollowEffect");
		HUDMenu = GameObject.FindWithTag ("Manager").GetComponent <EventHandler> ();
		manager = GameObject.FindGameObjectWithTag("Manager");

		// The rotation comes before the original local rotation is recorded below, so the stored
		// pose already includes this turn.
		emptyBody.transform.Rotate (16.96132f,180f,0f);
		SwallowEffect.GetComponent<EllipsoidParticleEmitter>().emit = false;
		playerAnimationController.idleAnimation ();
	
		// attackRadius bounds the charge-attack sphere and eatRadius the eat search sphere, both
		// measured from the player's position.
		attackRadius = 5f;
		eatRadius = 4.7f;
		runSpeed = 11.5f;
		walkSpeed = 1.7f;
		backWalkSpeed = -2.0f;
		stealthWalkSpeed = 1.8f;
		walkTurnSpeed = 0.5f;
		runTurnSpeed = 0.7f;
		waterSplashRunInterval = 0.05f;
		waterSplashWalkInterval = 0.2f;
		// Both timestamps start at the current time, so the first splash or splash sound in water
		// comes only after a full interval has passed.
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;
		waterSplashSoundTimeStamp = Time.time;
		
		isLevelFinished = false;
		isBusy = false;
		isGrab = false;
		isRun = false;
		isAttack = false;
		isEat = false;  
		isDrink = false;
		isdead = false;
		waterSplashSoundPlayTime = 1.2f;
		changeEmptyBody = false;
		isStartedRunning = false;
		isStartedIdle = false ;
		isOnWater = false;
		// Recorded after the rotation above; LateUpdate eases emptyBody back to this position
		// whenever changeEmptyBody is false.
		emptyBodyOriginalPosition = emptyBody.transform.localPosition;
		emptyBodyOriginalRotation = emptyBody.transform.localRotation;
		emptyBodyAttackingPosition = new Vector3 (-1.25f,6.59f,-6.53f);
		upPosition = -1.227309f;						//Platform height of the level
	}
		
	void Update () {

	}

	//Method to check the Physics
	void FixedUpdate () {

		//If joystick is not assigned, get it from the tag
		if (joyStick == null && UserPrefs.accelerometerFactor == 2 && !isLevelFinished) {
			// The joystick is looked up again only in this mode and only before the level ends; in
			// other cases a null joystick stays null.
			joyStick = GameObject.FindWithTag ("Joystick").GetComponent <EasyMobileJoystick>();
		}
		//To support animal 1
		if(supportAnimal1 == null)
		{
			// Called whenever a support slot is empty, so lookups repeat every physics step until
			// the tagged object is found.
			supportAnimalCheck();
		}
		//To support animal 2
		if (supportAnimal2 == null) {
			supportAnimalCheck();
		}

			//Natural behaviour as long as the animal is "free"
			if (!isdead && !isBusy && !Variables.isStealth && !isGrab) {
				navigation ();
			} else if (Variables.isStealth && !isBusy && !isdead) { //If EnableStealth power is active
				// Entering stealth drops any attack offset, so LateUpdate moves emptyBody back to
				// its original position.
				if (changeEmptyBody) {
					changeEmptyBody = false;
				}
				stealthNavigation ();
			} 
	}


	//Lerping of the values
	void LateUpdate(){

		// Running fades the music toward 0.2 and idling fades it toward 0.5. With volume 1.0 and
		// deltaTime 0.02, one frame gives 1.0 + (0.2 − 1.0) × 0.02 = 0.984, so the fade slows as
		// it gets close to the target.
		if (isStartedRunning) {
			GameObject soundMgr = SoundManager.Instance.gameObject;
			if (soundMgr.GetComponent<AudioSource> ().volume >= 0.2f) {
				soundMgr.GetComponent<AudioSource> ().volume = Mathf.Lerp (soundMgr.GetComponent<AudioSource> ().volume, 0.2f, Time.deltaTime);
			} 
		} 
		if (isStartedIdle) {
			GameObject soundMgr = SoundManager.Instance.gameObject;
			if (soundMgr.GetComponent<AudioSource> ().volume < 0.5f) {
				soundMgr.GetComponent<AudioSource> ().volume = Mathf.Lerp (soundMgr.GetComponent<AudioSource> ().volume, 0.5f, Time.deltaTime);
			}
		}

		//bubble Attack Effect
		if (changeEmptyBody) {
			// With t = deltaTime × 2, at 0.02 s a frame emptyBody closes 4% of the remaining gap
			// each frame. Unity's Vector3 != is approximate, so updates stop once the two
			// positions are within its tolerance.
			if (emptyBody.transform.localPosition != emptyBodyAttackingPosition) {
				emptyBody.transform.localPosition = Vector3.Lerp (emptyBody.transform.localPosition, emptyBodyAttackingPosition, Time.deltaTime*2.0f);
			}
		} else {
			if (emptyBody.transform.localPosition != emptyBodyOriginalPosition) {
				emptyBody.transform.localPosition = Vector3.Lerp (emptyBody.transform.localPosition, emptyBodyOriginalPosition, Time.deltaTime*2.0f);
			}
		}
	}

	// To check if support animal is used in the current level.
	public void supportAnimalCheck(){
		
			// Each slot is filled only when its UserPrefs flag is set, and the tagged object must
			// exist at that point.
			if (UserPrefs.supportAnimal1) {
				supportAnimal1 = GameObject.FindWithTag ("SupportPlayer1");
				supportController1 = supportAnimal1.GetComponent<SupportController> ();
			}

			if (UserPrefs.supportAnimal2 ) {
				supportAnimal2 = GameObject.FindWithTag ("SupportPlayer2");
				supportController2 = supportAnimal2.GetComponent<SupportController> ();
			}
		
	}

	/// <summary>
	/// Refreshes one support slot, chosen by child_ID 1 or 2, without checking UserPrefs; any other
	/// ID changes nothing.
	/// </summary>
	public void supportMatedAnimalCheck(int child_ID){

		if (child_ID.Equals (1)) {
			
				supportAnimal1 = GameObject.FindWithTag ("SupportPlayer1");
				supportController1 = supportAnimal1.GetComponent<SupportController> ();
		}

		if (child_ID.Equals (2)) {
			
				supportAnimal2 = GameObject.FindWithTag ("SupportPlayer2");
				supportController2 = supportAnimal2.GetComponent<SupportController> ();
		}
		
	}

	/// <summary>
	/// Movement Controller
	/// </summary>
	private void navigation(){
		// Dead zone: y between −0.1 and 0.05 and x between −0.1 and 0.1. With y = 0.03 and x =
		// 0.5, none of the three drive branches match, so the player only turns in place.
		if (joyStick.position.y > -0.1f && joyStick.position.y < 0.05f && joyStick.position.x > -0.1f && joyStick.position.x < 0.1f){ //idle
			// The idle animation and the sound change fire only when entering idle, not on every
			// step spent in it.
			if(!playerAnimationController.animAccess.GetBool("IsIdle")){
				playerAnimationController.idleAnimation();
				setSupportWalk();
				if (!isStartedIdle) {
					isStartedRunning = false;
					isStartedIdle = true;
					GameManager.Instance.ChangeState (GameManager.SoundState.MUTERUNNING);
				}
			} 
			HUDMenu.setPlayerRunStatus(false);
		} else if (joyStick.position.y > 0.05f) { //locomotion  walk and run
			
			// The first forward push logs a tutorial event. If the tutorial is at step 0 and not
			// yet done, it moves to the next step, saves, and shows the next tutorial.
			if (!Constants.MoveFirstTime) {
				Constants.MoveFirstTime = true;
				GAManager.Instance.LogDesignEvent ("Tutorial::MoveFoxFirstTime");		
				if(UserPrefs.tutorialLevel == 0 && !UserPrefs.tutorialDone ) {
					UserPrefs.tutorialLevel++;
					UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
					UserPrefs.Save();

					TutorialScript.instance.NextTut();
	
				}

			}
			
			if(!playerAnimationController.animAccess.GetBool("IsLocomotion")){
				playerAnimationController.locomotionAnimation();
			}
			playerAnimationController.adjustLocomotionDirection(0.1f,1f,0.6f,1f,joyStick.position.y);
			// isRun is set by playerSpeed, which sets it when the blended speed is above 0.5.
			if(isRun){ 
				setSupportRun();
				HUDMenu.setPlayerRunStatus(true);
				//apply force -- run
				if(GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().GetBool("IsLocomotion")){
					// Movement waits until the Player animator's IsLocomotion flag is on. With y =
					// 0.8 and a 0.02 s step, a run moves 11.5 × 0.8 × 0.02 = 0.184 units along
					// forward.
					playerRigidBody.MovePosition(playerTransform.position+transform.forward*Time.deltaTime*runSpeed*Mathf.Abs(joyStick.position.y));
				}

				// Any movement cancels the attack offset for emptyBody.
				changeEmptyBody = false;
				if (!isStartedRunning) {
					isStartedRunning = true;
					isStartedIdle = false ;
					GameManager.Instance.ChangeState (GameManager.SoundState.RUNNING);

				}


			} else {
				setSupportWalk();
				//run with the speed -- walk
				changeEmptyBody = false;
				
				HUDMenu.setPlayerRunStatus(false);
				//apply force -- walk
				if(GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().GetBool("IsLocomotion")){
					// Same gate as running; with y = 0.8 and a 0.02 s step, a walk moves 1.7 × 0.8
					// × 0.02 = 0.0272 units.
					playerRigidBody.MovePosition(playerTransform.position+transform.forward*Time.deltaTime*walkSpeed*Mathf.Abs(joyStick.position.y));
				}

			}
		} else if (joyStick.position.y < -0.1f) { //locomotion  backward
			
			if(!playerAnimationController.animAccess.GetBool("IsLocomotion")){
				playerAnimationController.locomotionAnimation();
			}
			setSupportWalk();
			changeEmptyBody = false;

			// Backward movement passes the stick y with its own negative input range to the
			// animation blend.
			playerAnimationController.adjustLocomotionDirection(-1.0f,-0.1f,0f,0.4f,joyStick.position.y);
			HUDMenu.setPlayerRunStatus(false);
			//apply force -- back walk
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().GetBool("IsLocomotion")){
				
				// backWalkSpeed is negative, so multiplying by |y| moves the player backward. With
				// y = −0.5 and a 0.02 s step, the offset is −2.0 × 0.5 × 0.02 = −0.02 along
				// forward.
				playerRigidBody.MovePosition(playerTransform.position+transform.forward*Time.deltaTime*backWalkSpeed*Mathf.Abs(joyStick.position.y));
			}
		}
		
		//left and right movements
		if (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > 0.05f) {
			// With x inside the dead zone while moving forward, the factor 0 makes an identity
			// rotation, so the heading stays the same.
			playerRigidBody.MoveRotation (playerTransform.rotation * Quaternion.Euler (rotationY.normalized * 0f * UtilityFunctions.scale (0.1f, 1f, 0.5f, 1f, Mathf.Abs(joyStick.position.x))));
		} else if (joyStick.position.x > 0.1f || joyStick.position.x < -0.1f) {
			if(!playerAnimationController.animAccess.GetBool("IsLocomotion")){
				playerAnimationController.locomotionAnimation();
			}
			if(isRun){ //running to left and right
				rotationY.Set (0f, joyStick.position.x, 0f);
				// rotationY.normalized is (0, ±1, 0), so the sign of x picks the turn direction.
				// The angle is runTurnSpeed times the scale result for |x|, applied once per
				// physics step.
				playerRigidBody.MoveRotation (playerTransform.rotation * Quaternion.Euler (rotationY.normalized * runTurnSpeed * UtilityFunctions.scale (0.1f, 1f, 0.5f, 1f, Mathf.Abs(joyStick.position.x))));
			} else { // walking to left and right
				rotationY.Set (0f, joyStick.position.x, 0f);
				playerRigidBody.MoveRotation (playerTransform.rotation * Quaternion.Euler (rotationY.normalized * walkTurnSpeed * UtilityFunctions.scale (0.1f, 1f, 0.5f, 1f, Mathf.Abs(joyStick.position.x))));
			}
		}
	}

	private void stealthNavigation(){
		if (joyStick.position.y > -0.1f && joyStick.position.y < 0.05f && joyStick.position.x > -0.1f && joyStick.position.x < 0.1f){ //idle
			
			// The stealth idle animation, support walk and HUD update run only when entering
			// stealth idle.
			if(!playerAnimationController.animAccess.GetBool("IsStealthIdle")){
				playerAnimationController.stealthIdleAnimation();
				setSupportWalk();
				HUDMenu.setPlayerRunStatus(false);
			}
			
		} else if (joyStick.position.y > 0.05f) { //locomotion  walk and run
			
			if(!playerAnimationController.animAccess.GetBool("IsStealthLocomotion")){
				playerAnimationController.stealthLocomotionAnimation();
				// The speed blend is set only when stealth locomotion starts, so later changes in
				// stick y move the body faster or slower without changing the animation speed.
				playerAnimationController.adjustLocomotionSpeed(0.1f,1f,0.75f,1f,joyStick.position.y);
				HUDMenu.setPlayerRunStatus(false);
				setSupportWalk();
			}
			//apply force -- walk
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().GetBool("IsStealthLocomotion")){
				// The movement gate checks IsStealthLocomotion, which stealthLocomotionAnimation sets.
				playerRigidBody.MovePosition(playerTransform.position+transform.forward*Time.deltaTime*stealthWalkSpeed*Mathf.Abs(joyStick.position.y));
			}
			
		} else if (joyStick.position.y < -0.1f) { //locomotion  backward
			
			if(!playerAnimationController.animAccess.GetBool("IsStealthLocomotion")){
				playerAnimationController.stealthLocomotionAnimation();
				playerAnimationController.adjustLocomotionSpeed(-1.0f,-0.1f,0f,0.25f,joyStick.position.y);
				HUDMenu.setPlayerRunStatus(false);
				setSupportWalk();

			}
			//apply force -- back walk
			if(GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().GetBool("IsStealthLocomotion")){
				
				// Backing up in stealth uses the negated stealth speed, so forward and backward
				// stealth move at the same rate.
				playerRigidBody.MovePosition(playerTransform.position+transform.forward*Time.deltaTime*-stealthWalkSpeed*Mathf.Abs(joyStick.position.y));
			}
			
		}
		
		//left and right movements
		if (joyStick.position.x > -0.05f && joyStick.position.x < 0.05f && joyStick.position.y > 0.05f) {
			// Stealth uses a narrower steering dead zone (±0.05) than normal movement (±0.1).
			playerRigidBody.MoveRotation (playerTransform.rotation * Quaternion.Euler (rotationY.normalized * 0f * UtilityFunctions.scale (0.1f, 1f, 0.5f, 1f, Mathf.Abs(joyStick.position.x))));
		} else if (joyStick.position.x > 0.05f || joyStick.position.x < -0.05f) {
			if(!playerAnimationController.animAccess.GetBool("IsStealthLocomotion")){
				playerAnimationController.stealthLocomotionAnimation();
			}
			
			rotationY.Set (0f, joyStick.position.x, 0f);
			// Stealth turning always uses walkTurnSpeed, whether or not isRun is set.
			playerRigidBody.MoveRotation (playerTransform.rotation * Quaternion.Euler (rotationY.normalized * walkTurnSpeed * UtilityFunctions.scale (0.1f, 1f, 0.5f, 1f, Mathf.Abs(joyStick.position.x))));
			
		}
	}

	public void runEffectFront(){
		// Dust and running sound need running, a stick y above 0.6, and no water contact; the back
		// effect below uses the same rule.
		if(isRun && joyStick.position.y > 0.6f && !isOnWater){
			runningEffect1.Play();
			GameManager.Instance.ChangeState(GameManager.SoundState.RUNNING);
			SoundManager.Instance.playRunningSound();
		} 
	}
	
	public void runEffectBack(){
		if(isRun && joyStick.position.y > 0.6f && !isOnWater){
			runningEffect2.Play();
			GameManager.Instance.ChangeState(GameManager.SoundState.RUNNING);
			SoundManager.Instance.playRunningSound();
		} 
	}
	
	//Colision with Powerups
	void OnTriggerEnter(Collider other){
		//AttackBufF
		if(other.CompareTag("AttackBuffItem")){
			// The camera may ease toward its effect position for 2 seconds, and then
			// resetCameraPosition turns this off.
			GameObject.FindWithTag("Player").GetComponent<CameraEffectController>().setLerpPermission(true);
			Invoke("resetCameraPosition",2);
			// A new buff effect is created only when no buff is active; otherwise the existing
			// AttackBuff object's timer restarts.
			if(!Variables.isAttackBuff){
				Instantiate(attackBuffEffect,playerTransform.position,attackBuffEffect.transform.rotation);
			} else {
				GameObject attackBuff = GameObject.FindWithTag("AttackBuff");
				attackBuff.GetComponent<AttackBuffEffectController>().resetAttackBuffTimer();
				//reset timer
			}

			// The item's pose is saved to SpawnManager under ID 0 before Destroy; Unity defers the
			// destruction to the end of the frame.
			PowerUpBO powerUp = new PowerUpBO();
			powerUp.powerUpID = 0;
			powerUp.powerUpPosition = other.transform.position;
			powerUp.powerUpRotation = other.transform.rotation;
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUp);

			Destroy (other.gameObject);

			// The popup is created only when none is on screen, so picking up items quickly does
			// not stack popups.
			if (GameObject.FindWithTag ("LevelAnimalUnlock") == null) {
				
				Variables.animalUnlock = false;
				GameObject inst = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
				GameObject.FindWithTag ("lbl_LevelAnimalUnlock").GetComponent<UnityEngine.UI.Text>().text = "Attack Power activated.\n Attack damage enhanced.";


			}
		}
			
			//EnableStealthPower
			if(other.CompareTag("StealthModeItem")){

			// The stealth count is raised and shown only below 5; at 5 or more the item is still
			// used up and recorded.
			if (UserPrefs.stealthCounter < 5) {
				
				GameObject.FindWithTag("Manager").GetComponent<StealthManager>().incrementStealhCount();
				GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displatytStealthLabelCount();
			}

			PowerUpBO powerUp = new PowerUpBO();
			powerUp.powerUpID = 1;
			powerUp.powerUpPosition = other.transform.position;
			powerUp.powerUpRotation = other.transform.rotation;
			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUp);

			// The effect spawns at the item's position, because the item is removed right after.
			Instantiate(Resources.Load("Effects/StealthEffect3"),other.transform.position,Quaternion.identity);

			Destroy (other.gameObject);

			if (GameObject.FindWithTag ("LevelAnimalUnlock") == null) {

				Variables.animalUnlock = false;
				GameObject inst = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
				GameObject.FindWithTag ("lbl_LevelAnimalUnlock").GetComponent<UnityEngine.UI.Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
			}
		}
	}
	
	//Change height of the fox
	void OnTriggerStay(Collider other){
		if(other.CompareTag("WaterPlaneMesh")){
			// While inside the water trigger, the height value drops to −1.524; OnTriggerExit
			// restores −1.227309.
			upPosition = -1.524f;
			if(!isOnWater){
				isOnWater = true;
			}
			// Splashes are spaced at least 0.05 s apart when running and 0.2 s when walking.
			// Example: after a splash at 3.00 s, a running fox gets the next one on the first
			// contact after 3.05 s.
			if(isRun && playerAnimationController.animAccess.GetBool("IsLocomotion") && waterSplashTimeStamp+waterSplashRunInterval<Time.time){
				waterSplashTimeStamp = Time.time;
				Vector3 tempPosion = new Vector3(playerTransform.position.x,playerTransform.position.y+waterSplashHeight,playerTransform.position.z);
				Instantiate(waterSplashEffect,tempPosion,Quaternion.identity);
			} else if (!isRun && playerAnimationController.animAccess.GetBool("IsLocomotion") && waterSplashTimeStamp+waterSplashWalkInterval<Time.time) {
				waterSplashTimeStamp = Time.time;
				Vector3 tempPosion = new Vector3(playerTransform.position.x,playerTransform.position.y+waterSplashHeight,playerTransform.position.z);
				Instantiate(waterSplashEffect,tempPosion,Quaternion.identity);
			}
			
			// While running, the splash sound state is triggered at most once every 1.2 s.
			if(isRun && waterSplashSoundTimeStamp+waterSplashSoundPlayTime<Time.time){
				waterSplashSoundTimeStamp = Time.time;
				GameManager.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
			}
		}
	}
	
	void OnTriggerExit (Collider other){
		if(other.CompareTag("WaterPlaneMesh")){
			upPosition = -1.227309f;
			if(isOnWater){
				isOnWater = false;
			}			
		}
	}
	
	public bool getAttackStatus(){
		return isAttack;
	}
	
	public bool getDrinkStatus(){
		return isDrink;
	}
	public bool getEatStatus(){
		return isEat;
	}

	/// <summary>
	/// To change the boolean value of support animal
	/// </summary>
	private void setSupportWalk(){
		// setRun is called only when the shared flag actually changes, so repeated calls each step
		// make no repeated calls to the support controllers.
		if (isSupportRun) {
			isSupportRun = false;
			if(UserPrefs.supportAnimal1)
			supportController1.setRun(false);
			if(UserPrefs.supportAnimal2)
			supportController2.setRun(false);
		}
	}
	
	/// <summary>
	/// To change the boolean value of support animal to run
	/// </summary>
	private void setSupportRun(){
		if (!isSupportRun) {
			isSupportRun = true;
			if(UserPrefs.supportAnimal1)
			supportController1.setRun(true);
			if(UserPrefs.supportAnimal2)
			supportController2.setRun(true);
		}
	}

	public void setDeathStatus(bool status){
		isdead = status;
	}
	
	public bool getDeathStatus(){
		return isdead;
	}
	
	private void ResetGame(){
		// Loads a fixed scene by name.
		Application.LoadLevel("env_t-rex_02");
	}

	/// <summary>
	/// To Adjust player speed
	/// </summary>
	public void playerSpeed(float initialSpeed, float finalSpeed, float speedTransitionSpeed){
		// Lerp clamps t to the range 0 to 1 and returns a value near finalSpeed for small t. With
		// initial 0, final 1, deltaTime 0.02 and transition speed 5, t = 0.1 gives 1 + (0 − 1) ×
		// 0.1 = 0.9, so isRun becomes true.
		speedAdjust = Mathf.Lerp(finalSpeed,initialSpeed,Time.deltaTime*speedTransitionSpeed);
		playerAnimationController.adjustLocomotionSpeed(speedAdjust);
		if(speedAdjust > 0.5f){
			isRun = true;
		} else {
			isRun=false;
		}
	}
	
	public void getHit(){
		// Hits are ignored while busy or dead; otherwise the player is busy for 0.7 s until
		// setFree runs.
		if(!isdead && !isBusy){
			playerAnimationController.hitAnimation();
			isBusy = true;
			Invoke("setFree",0.7f);
		}
	}
	
	public void playerDrink(){
		
		// Drinking uses the eat animation; isDrink makes setFree show a quest or congratulations
		// menu when the 0.7 s ends.
		if(!isBusy && !isdead){
			isBusy = true;
			isDrink = true;
			playerAnimationController.eatAnimation();
			Invoke("setFree",0.7f);
		}
		
	}
	
	public void playerEat(){
		
		if(!isBusy && !isdead){

			// Eating sets isBusy but schedules no setFree here, so the player stays busy until
			// something else calls setFree.
			isBusy = true;
			// Every matching collider in the sphere starts its own animation call and coroutine,
			// so several bodies in range are all handled, and eatObject ends up holding the last
			// one.
			Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, eatRadius);
			for(int i = 0;i < hitColliders.Length; i++){
				if(hitColliders[i].CompareTag("Type1Animal")){
					if(hitColliders[i].GetComponent<Type1NPCAnimalController>().getDeathStatus()){
						isEat = true;
						playerAnimationController.eatAnimation();
						StartCoroutine(eatAnimal(hitColliders[i].gameObject));
					}
				} else if(hitColliders[i].CompareTag("Type2Animal")){
					if(hitColliders[i].GetComponent<Type2NPCAnimalController>().getDeathStatus()){
						isEat = true;
						playerAnimationController.eatAnimation();
						StartCoroutine(eatAnimal(hitColliders[i].gameObject));
					}
				} else if(hitColliders[i].CompareTag("Type3Animal")){
					if(hitColliders[i].GetComponent<Type3NPCAnimalController>().getDeathStatus()){
						isEat = true;
						playerAnimationController.eatAnimation();
						StartCoroutine(eatAnimal(hitColliders[i].gameObject));
					}
				} else if(hitColliders[i].CompareTag("DeadAnimal")){
					isEat = true;
					playerAnimationController.eatAnimation();
					StartCoroutine(eatAnimal(hitColliders[i].gameObject));
				}  else if(hitColliders[i].CompareTag("Eatable")){
						isEat = true;
						playerAnimationController.eatAnimation();
				}
			}//The body gets eaten in PlayerAnimationController as soon as eat_1 animation gets over
			
		}
	}
	public void playerAttack(){
			
			// The tutorial hint and the attack offset are applied even when the attack itself is
			// refused because the player is busy or dead.
			GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialScript>().HideAttack();
			changeEmptyBody = true;
			if(!isBusy && !isdead){
				isBusy = true;
				isAttack = true;
				Variables.isAttackCage = true;
				playerAnimationController.attackAnimation();
				Invoke("setFree",0.75f);
			}
		
	}
	/// <summary>
	/// A charged attack keeps the player busy for 2.75 s instead of 0.75 s.
	/// </summary>
	public void playerChargeAttack(){
		changeEmptyBody = true;
		if(!isBusy && !isdead){
			isBusy = true;
			isAttack = true;
			playerAnimationController.chargedAttackAnimation();
			Invoke("setFree",2.75f);
		}
	}
	//Charge Attack Effect
	public void chargeAttackEffect(){
		// Calls death on each Type1, Type2 or Type3 animal collider within attackRadius of the
		// player, whatever its state, then plays the ChargeAttack child particle.
		Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, attackRadius);
		for(int i = 0;i < hitColliders.Length; i++){
			if(hitColliders[i].CompareTag("Type1Animal")){
				hitColliders[i].GetComponent<Type1NPCAnimalController>().death();
			} else if(hitColliders[i].CompareTag("Type2Animal")){
				hitColliders[i].GetComponent<Type2NPCAnimalController>().death();
			} else if(hitColliders[i].CompareTag("Type3Animal")){
				hitColliders[i].GetComponent<Type3NPCAnimalController>().death();
			}
		}
		playerTransform.FindChild("ChargeAttack").GetComponent<ParticleSystem>().Play();
	}
	
	public void setFree(){
		if(isDrink){
			
			// If a quest description is open, the menu is queued on it as menu number 4 instead of
			// being shown now; otherwise the congratulations menu appears and is destroyed after 5
			// s.
			if(GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive){
				GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
				GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 4;
				
			} else {
			GameObject inst = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
			Destroy(inst,5.0f);
			}
		}
		// All four action flags are cleared whichever action scheduled this call, so an earlier
		// pending setFree can end a later action early.
		isBusy = false;
		isAttack = false;
		isEat = false;
		isDrink = false;
	}

	/// <summary>
	/// Camera position correction after the animation is played for the attack buff
	/// </summary>
	private void resetCameraPosition(){
		// Besides ending camera easing, this disables SmoothFollow on the main camera.
		GameObject.FindWithTag("Player").GetComponent<CameraEffectController>().setLerpPermission(false);
		Camera.main.GetComponent<SmoothFollow>().enabled = false;
	}

	/// <summary>
	/// Eat body after 1.15 seconds. The scenery focuses on the dead body and brings it to the mouth.
	/// For preys, reverse and destroy.
	/// For scaveners, just destroy the body
	/// 
	/// </summary>
	/// <returns>The body controller</returns>
	/// <param name="animal">Dead body</param>
	public IEnumerator eatAnimal(GameObject animal){
		// The null and death checks run only before the 1.15 s wait; the body is then unparented,
		// its physics and colliders are turned back on, and bodyBeingEaten is called on the
		// controller that matches its tag.
		eatObject = animal;
		GameObject.FindWithTag("Player").GetComponent<CameraEffectController>().setLerpPermission(true);
		Invoke("resetCameraPosition",2);
		if (animal != null && !isdead) {
			yield return new WaitForSeconds(1.15f);
			
			//Reverse the destroying body and bring back the eating body to its original position and rotation.
			//Seperate components distinguass the work amoung the animals easier.
			if(animal.CompareTag("Type1Animal")){
				animal.gameObject.transform.parent = null;
				animal.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				animal.gameObject.GetComponent<SphereCollider>().enabled =  true;
				animal.gameObject.GetComponent<BoxCollider>().enabled =  true;
				animal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
				
			} else if(animal.CompareTag("Type2Animal")){
				animal.gameObject.transform.parent = null;
				animal.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				animal.gameObject.GetComponent<SphereCollider>().enabled =  true;
				animal.gameObject.GetComponent<BoxCollider>().enabled =  true;
				animal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
				
			} else if(animal.CompareTag("Type3Animal")){
				animal.gameObject.transform.parent = null;
				animal.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				animal.gameObject.GetComponent<SphereCollider>().enabled =  true;
				animal.gameObject.GetComponent<BoxCollider>().enabled =  true;
				animal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
				
			} else if (animal.CompareTag ("DeadAnimal")) {

				animal.gameObject.transform.parent = null;
				animal.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				animal.gameObject.GetComponent<SphereCollider>().enabled =  true;
				animal.gameObject.GetComponent<BoxCollider>().enabled =  true;
				animal.GetComponent<CarrionController>().bodyBeingEaten();

			}
			
			
		}

	}

	/// <summary>
	/// Free the player to get the prey and butt head.
	/// </summary>
	private void SetFreeGrab(){
		isGrab = false;
	}

	/// <summary>
	/// Grabbing blocks normal movement for 2.5 s, and the body is released from the jaw at 2.0 s by
	/// ResetButtingHead, which frees whatever eatObject holds at that moment.
	/// </summary>
	public void GrabAnimal(GameObject animal){

		isGrab = true;
		Invoke("SetFreeGrab",2.5f);
		playerAnimationController.ButtingHeadAnimation();
		//attachto mouth -- hit the object
		eatObject = animal;
		Invoke ("ResetButtingHead",2.0f);
		// The child HighlightCircle must exist, or this line throws before any parenting.
		animal.gameObject.transform.FindChild ("HighlightCircle").gameObject.SetActive (false);
		// The first matching name wins. A matched body is attached to the JawBone with physics and
		// colliders off, at a pose chosen for its kind; an unmatched name gets no attachment, but
		// the timers above still run.
		if (animal.gameObject.name.Contains ("Fox")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition = new Vector3 (-0.28f,0.8f,0f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		} else if (animal.gameObject.name.Contains ("Wolf")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition = new Vector3 (0.73f,0.68f,-.28f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
		}else if (animal.gameObject.name.Contains ("Deer")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition =new Vector3 (0.33f, 1.3f, 0.3f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 193.9956f));
			
		} else if (animal.gameObject.name.Contains ("Stag")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition =new Vector3 (0.001671428f, 0.6063422f, 0.005599171f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.4554606f, 359.934f, -0.0004239335f));

		}else if (animal.gameObject.name.Contains ("Goat")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition =new Vector3 (0.2398033f, 0.0001808464f, -0.001305742f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
		}else if (animal.gameObject.name.Contains ("Sheep")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition = new Vector3 (0.52f,0.92f,0.36f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 100.4246f));

		}else if (animal.gameObject.name.Contains ("Fox")) {
			animal.gameObject.transform.parent = GameObject.FindGameObjectWithTag ("JawBone").transform;
			animal.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			animal.gameObject.GetComponent<SphereCollider> ().enabled = false;
			animal.gameObject.GetComponent<BoxCollider> ().enabled = false;
			animal.gameObject.transform.localPosition = new Vector3 (0.406f,0.894f,0.36f);
			animal.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 100f));
		} else {
			
		}
	}

	/// <summary>
	/// Release the grabbed animal from the jaw and restore its physics.
	/// </summary>
	public void ResetButtingHead(){
		// After unparenting, localRotation is the world rotation, so this sets the body upright in
		// world space before eatObject is cleared.
		if (eatObject != null) {
			eatObject.gameObject.transform.parent = null;
			eatObject.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			eatObject.gameObject.GetComponent<SphereCollider> ().enabled = true;
			eatObject.gameObject.GetComponent<BoxCollider> ().enabled = true;	
			eatObject.gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			eatObject = null;
		}
	}
		
	/// <summary>
	/// Restore the player's stats when sleeping and switch between day and night
	/// </summary>
	public void SleepEffect(){
	
			// Restores stats, records the sleep time for SleepController, and shows a
			// congratulations menu for 5 s.
			GameObject.FindGameObjectWithTag ("Manager").GetComponent<EventHandler> ().setPlayerStatsOnSleep();

			SleepController.timeStamp = Time.time;
			GameObject inst = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
			Destroy(inst,5.0f);
			//day night logic 

		DayNightController dayNight = GameObject.FindGameObjectWithTag ("DayNightManager").GetComponent<DayNightController> ();

		// Day, Dawn and Dusk switch to night, and Night switches to day; any other phase is left
		// unchanged.
		if (dayNight.currentPhase.Equals (DayNightController.DayPhase.Day) || dayNight.currentPhase.Equals (DayNightController.DayPhase.Dawn) || dayNight.currentPhase.Equals (DayNightController.DayPhase.Dusk)) {
			dayNight.SetNight ();
		} else if (dayNight.currentPhase.Equals (DayNightController.DayPhase.Night)) {
			dayNight.SetDay ();
			
		}
		// The sleep effect spawns half a unit above the player, using the prefab's own rotation.
		Vector3 tempPosion = new Vector3(transform.position.x,transform.position.y + .5f,transform.position.z);
		Instantiate(sleepEffect,tempPosion,sleepEffect.transform.rotation);
	
	}
	
	public void PlayHitSound(){
		GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
	}
	
	public void SwollowEffect(){
	}
	
	private void ResetSwallowEffect(){
	}
	
	private void RoarSound(){
		GameManager.Instance.ChangeState(GameManager.SoundState.PREYEATSOUND);
	}
}
