using UnityEngine;

public class SupportController : MonoBehaviour {

	//Animal Controllers
	private Type1NPCAnimalController Type1Controller;
	private Type2NPCAnimalController Type2Controller;
	private Type3NPCAnimalController Type3Controller;

	//Joystick
	private EasyMobileJoystick joyStick;

	//Support Animal Variables
	private Animator supportAnimalAnim;
	private GameObject player;
	private GameObject supportBody;
	private Rigidbody supportRigidBody;
	private GameObject[] supportBodies;
	private GameObject targetAnimal;
	private Transform supportTransform;
	private Transform otherSupportTransform;
	
	private Vector3 moveDirection;
	private Vector3 tempPos;

	//Effects
	GameObject bloodEffect;
	GameObject waterSplashEffect;

	//Water Splash Effect
	private float waterSplashRunInterval;
	private float waterSplashWalkInterval;
	private float waterSplashTimeStamp;
	private float waterSplashHeight;

	//Variables
	private float followRange;
	private float attackRange;
	private float leftBehindRange;
	private float retreatFromAttackRange;
	private float collisionDistance;
	private float supportCollisionDistance;
	private float spawnBackDistance;
	
	private float followTurnSpeed;
	private float collisionTurnSpeed;
	
	private float walkSpeed;
	private float runSpeed;
	private float speedLimiterY;
	private float speedLimiterX;
	
	private int hitCount;
	
	//Rotation
	private Quaternion rot;
	
	//Bool
	private bool isRun;
	private bool isAttack;
	private bool attackMode;
	private bool targetDeathStatus;
	private bool playerCollisionDetection;
	
	private string supportAnimal1Name;
	private string supportAnimal2Name;
	
	void Start () {
	supportAnimalAnim = GetComponent<Animator>();
	supportTransform = transform;
	supportRigidBody = GetComponent<Rigidbody>();
	supportAnimal1Name = "SupportPlayer1";
	supportAnimal2Name = "SupportPlayer2";
	
	supportBodies = GameObject.FindGameObjectsWithTag("SupportPosition");
	
	foreach(GameObject supportBody_ in supportBodies)
	{
		if (supportBody_.name.Equals("SupportPosition1") && gameObject.name.Contains(supportAnimal1Name))
		{
			supportBody = supportBody_;
		}
		if (supportBody_.name.Equals("SupportPosition2") && gameObject.name.Contains(supportAnimal2Name))
		{
			supportBody = supportBody_;
		}
	}
	
	

	
	bloodEffect = (GameObject)Resources.Load("BloodSplat");
	waterSplashEffect = (GameObject)Resources.Load("Effects/WaterSplashEffect");
	
	
	//Water Splash Effect
	waterSplashRunInterval = 0.01f;
	waterSplashWalkInterval = 0.2f;
	
	waterSplashTimeStamp = Time.time;
	waterSplashHeight = 0.08f;
	
	//Variables 
	followRange = 0.7f;
	attackRange = 5f;
	leftBehindRange = 25f;
	retreatFromAttackRange = 20;
	collisionDistance = 1.5f;
	supportCollisionDistance = 0.5f;
	spawnBackDistance = 2f;
	
	
	followTurnSpeed = 10f;
	collisionTurnSpeed = 60f;
	walkSpeed = 6f;
	runSpeed = 13.5f;
	attackMode = false;
	isAttack = false;
	playerCollisionDetection = false;
	hitCount = 0;
	
	}
	

	void FixedUpdate () {
		
		//Find the joystick in the scene
		if (joyStick == null)
		{
			joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}
		
		//Find the player in the scene
		if (player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
		
		// otherSupportTransform is only looked up when both support animals are enabled and this
		// object carries the SupportPlayer1 tag, which is the same condition collisionDetection
		// uses before reading it.
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1"))
		{
				otherSupportTransform = GameObject.FindWithTag("SupportPlayer2").transform;
		}
		
		//If the support animal is not attacking an animal
		if(!attackMode)
		{
			//Push support animal away from player if it gets within collsionDistance
			collisionDetection();
			
			//If the support animal is past a certain distance from the player
			//The support animal will spawn back a little ways behind the player
			if (Vector3.Distance(supportTransform.position, player.transform.position) > leftBehindRange)
			{
				spawnBehindPlayer();
			}
			
			//If the distance is past a certain point track the support animal towards the player
			if(Vector3.Distance(supportTransform.position,supportBody.transform.position) > followRange)
			{
				followPlayer();
			}
			else 
			{
				// The idle flags are only written when IsIdle is not already set, so the animator
				// parameters are not rewritten on every tick.
				if(!supportAnimalAnim.GetBool("IsIdle"))
				{
				idleAnimation();
				}
			}
		}
		else 
		{
			if(targetAnimal != null)
			{
				//attack the enemy if the distance between the player and support animal isn't too
				//great
				if(Vector3.Distance(player.transform.position, supportTransform.position) < retreatFromAttackRange)
					{
						if(targetAnimal.CompareTag("Type1Animal"))
						{
							// This reads the controller cached by setAttackTarget; the target's
							// tag is assumed not to change after it is chosen.
							if(!Type1Controller.getDeathStatus())
							{
								attackEnemy();
							}
							else
							{
								setAttackMode(false);
							}
						}
						else if(targetAnimal.CompareTag("Type2Animal"))
						{
							if(!Type2Controller.getDeathStatus())
							{
								attackEnemy();
							}
							else
							{
								setAttackMode(false);
							}
						}
						else if(targetAnimal.CompareTag("Type3Animal"))
						{
							if(!Type3Controller.getDeathStatus())
							{
								attackEnemy();
							}
							else
							{
								setAttackMode(false);
							}
						}
					}
					else 
					{
						setAttackMode(false);
					}

			}
		}
	}
	
//This function determines if the controller is to close to other support or player animals.
//If the controller collides with another model then push this model away from the collision. Use turnspeed to help with the rotation. 
	void collisionDetection()
	{		
		if(Vector3.Distance(supportTransform.position, player.transform.position) < collisionDistance)
		{
			if(!playerCollisionDetection)
			{
				playerCollisionDetection = true;
			}
			
			// Rotating by a fixed amount on every tick inside the radius spins the animal about
			// 1.2 degrees per 0.02 step at a collisionTurnSpeed of 60, until it is carried out of
			// range.
			supportTransform.Rotate(0,Time.deltaTime*collisionTurnSpeed,0);
			
		}
		else
		{
			if(playerCollisionDetection)
			{
				playerCollisionDetection = false;
			}
		}
		
		if (UserPrefs.supportAnimal1 && UserPrefs.supportAnimal2 && supportTransform.CompareTag("SupportPlayer1"))
			{
				// Close to the other support animal also sets the flag; apart from it, the flag is
				// cleared only when the player is not close either.
				if(Vector3.Distance(otherSupportTransform.position, supportTransform.position) < supportCollisionDistance)
				{
					if(!playerCollisionDetection)
					{
						playerCollisionDetection = true;
					}
					supportTransform.Rotate(0,Time.deltaTime*collisionTurnSpeed,0);
				}
				else
				{
					if(playerCollisionDetection && Vector3.Distance(supportTransform.position, player.transform.position) >= collisionDistance)
					{
						playerCollisionDetection = false;
					}
				}
			}
	}
//If the model is not locked to attack an enemy then follow the player's model at a certain distance. 
	void followPlayer()
	{
		moveDirection = (supportBody.transform.position - supportTransform.position);

		//Only turn the body when we are not turning around from a collison
		if(!playerCollisionDetection)
		{
			lookAtPosition(followTurnSpeed);
		}
		
		//Only set the animation if it's not already set. 
		if(supportAnimalAnim.GetBool("IsLocomotion") == false)
		{
			locomotionAnimation();
		}
		
		setSpeedRelativeToJoystick();
		
		// isRun is set only from outside through setRun, so the animal walks until the player's
		// side tells it to run.
		if(isRun == false)
		{
			if(supportAnimalAnim.GetFloat("Speed") != 0)
			{
			supportAnimalAnim.SetFloat("Speed",0);
			}
			supportRigidBody.MovePosition(supportTransform.position + supportTransform.forward * Time.fixedDeltaTime * walkSpeed * speedLimiterY);
			
		}
		else 
		{
			if(supportAnimalAnim.GetFloat("Speed") != 1)
			{
			supportAnimalAnim.SetFloat("Speed",1);
			}
			supportRigidBody.MovePosition(supportTransform.position + supportTransform.forward * Time.fixedDeltaTime * runSpeed * speedLimiterY);
			
		}
	}
	
	void setSpeedRelativeToJoystick()
	{
		// The joystick is looked up in every control mode; where it is switched off, its position
		// stays at zero.
		if(Mathf.Abs(joyStick.position.y) >= .5f)
		{
			if (1 - Mathf.Abs(joyStick.position.x) > 0.6f)
			{
				speedLimiterX = 1;
			}
			else 
			{
				speedLimiterX = 0.75f;
			}
			// For example, a joystick at y 0.8 and x 0.5 gives 1 - 0.5 = 0.5, which is not above
			// 0.6, so the limiter is 0.75 and speedLimiterY is 0.8 * 0.75 = 0.6.
			speedLimiterY = (Mathf.Abs(joyStick.position.y) * speedLimiterX);
		}
		else if(Mathf.Abs(joyStick.position.y) <= 0f)
		{
			speedLimiterY = 1f;
		}
		else if (Mathf.Abs(joyStick.position.y) < .5f)
		{
			speedLimiterY = 0.5f;
		}
	}
	
	//Spawn the animal behind the player within the relative distance 
	void spawnBehindPlayer()
	{
		// The animal is parented to the player for a moment so that the change to localPosition.z
		// moves it back along the player's own axis; then it is unparented again.
		supportTransform.parent = player.transform;
			tempPos = new Vector3(supportBody.transform.position.x,supportBody.transform.position.y,supportBody.transform.position.z);
			
			//Reset the position and rotation and reparent the child
			supportTransform.position = tempPos;
			// spawnBackDistance is measured in the player's local units, so scaling the player's
			// transform also scales this gap.
			supportTransform.localPosition = new Vector3(supportTransform.localPosition.x, supportTransform.localPosition.y, supportTransform.localPosition.z - spawnBackDistance);
			supportTransform.parent = null;
	}
	
	void attackEnemy()
	{
		//If the support animal is too far away from the target enemy then chase it.
		if(Vector3.Distance(supportTransform.position, targetAnimal.transform.position) > attackRange)
		{
			chaseEnemy();
		}
		else 
		{
				supportAttackTarget();
		}
	}
	
	void RoarSound()
	{
	}
	
	//Chase the enemy and set the animation accordingly
	void chaseEnemy()
	{
		moveDirection = (targetAnimal.transform.position - supportTransform.position);
		
		lookAtPosition(followTurnSpeed);
		
		//Only net the animation if it's not already set (Saves performance)
		if(!supportAnimalAnim.GetBool("IsLocomotion"))
		{
			locomotionAnimation();
			//have the animals always run when chasing
			supportAnimalAnim.SetFloat("Speed",1);
		}
			
		supportRigidBody.MovePosition(supportTransform.position + supportTransform.forward * Time.fixedDeltaTime * runSpeed);
	}
	
	//Attack target for support animals
	void supportAttackTarget()
	{
		//If the attack animation bool's are false set the attack animation and attack target
		if(!supportAnimalAnim.GetBool("IsAttack1") && !supportAnimalAnim.GetBool("IsAttack2") && !isAttack)
		{
			isAttack = true; //Prevent additional attacks until the flag is set
			
			attackAnimation();
			
			int supportAnimalNumber;
			// A cloned SupportPlayer1 counts as animal 1 too, as in the other name checks.
			if(name.Contains(supportAnimal1Name))
			{
				supportAnimalNumber = 1;
			}
			else
			{
				supportAnimalNumber = 2;
			}
			
			if(targetAnimal.CompareTag("Type1Animal"))
			{
			//Deliver damage
			targetAnimal.GetComponent<Type1NPCAnimalController>().getHit(1, supportAnimalNumber);
			}
			else if(targetAnimal.CompareTag("Type2Animal"))
			{
			//Deliver damage
			targetAnimal.GetComponent<Type2NPCAnimalController>().getHit(1, supportAnimalNumber);
			}
			else if(targetAnimal.CompareTag("Type3Animal"))
			{
			//Deliver damage
			targetAnimal.GetComponent<Type3NPCAnimalController>().getHit(1, supportAnimalNumber);
			}
			// The 1.05 second delay is the only thing that clears isAttack, so it sets the fastest
			// attack rate; for the same reason, setting isAttack before this call is what stops a
			// second hit in the next FixedUpdate.
			Invoke ("isAttackFalse", 1.05f); //Add a little extra time in case the target hurts support animal
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (other.gameObject.CompareTag("Water"))
		{	
			//Create water splash effect
			if(isRun && supportAnimalAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashRunInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				// The splash is raised slightly above the animal's pivot, which keeps it from
				// spawning below the water surface.
				Vector3 effectHeight = new Vector3 (supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate(waterSplashEffect, effectHeight, Quaternion.identity);
			}
			else if(!isRun && supportAnimalAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashWalkInterval < Time.time)
			{
				waterSplashTimeStamp = Time.time;
				Vector3 effectHeight = new Vector3 (supportTransform.position.x, supportTransform.position.y + waterSplashHeight, supportTransform.position.z);
				Instantiate(waterSplashEffect, effectHeight, Quaternion.identity);
			}
		}
	}
	
	void idleAnimation()
	{
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsIdle", true);
	}
	
	void locomotionAnimation()
	{
		supportAnimalAnim.SetBool("IsIdle", false);
		supportAnimalAnim.SetBool("IsAttack1", false);
		supportAnimalAnim.SetBool("IsAttack2", false);
		supportAnimalAnim.SetBool("IsLocomotion", true);
	}
	
	//Random attack animation for the different support models. They can very the model they use to attack with
	void attackAnimation()
	{
		supportAnimalAnim.SetBool("IsLocomotion", false);
		supportAnimalAnim.SetBool("IsIdle", false);
		
		if (supportTransform.name.Contains(supportAnimal1Name))
		{
			if (Random.Range(0, 2) == 0)
			{
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			}
			else
			{
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);	
			}
		}
		else if (supportTransform.name.Contains(supportAnimal2Name))
		{
			//Distribute different attack animations between models
			if (Random.Range(0, 2) == 0)
			{
				supportAnimalAnim.SetBool("IsAttack2", false);
				supportAnimalAnim.SetBool("IsAttack1", true);
			}
			else
			{
				supportAnimalAnim.SetBool("IsAttack1", false);
				supportAnimalAnim.SetBool("IsAttack2", true);	
			}
		}
	}
	
	public void setRun(bool runState)
	{
		if(runState == false)
		{
			isRun = false;
		}
		else
		{
			isRun = true;
		}
	}
	
	public void deliverAttack()
	{
		//Deliver a certain amount of damage if the support animal is close enough to the target animal
		//Animations also effect this function running if the animal is too far away
		//This way the animals don't deliver damage when they can't see the enemy
		if(targetAnimal != null && Vector3.Distance(supportTransform.position,targetAnimal.transform.position) < attackRange)
		{
			
			//Each support animal keeps its own hit counter
			if(hitCount < 3)
			{
				hitCount += 1;
			}
			else
			{
				hitCount = 0;
				Instantiate(bloodEffect, targetAnimal.transform.position, Quaternion.identity);
			}
			
			//Need the player number in the controller
			if (targetAnimal.CompareTag("Type1Animal"))
			{
						// Only the Type1 branch checks its controller for null; the Type2 and
						// Type3 branches call their cached controller directly.
						if (Type1Controller != null)
					{
						if (supportTransform.name.Contains(supportAnimal1Name))
						{
							Type1Controller.getHit(1,
                                                        1);
						}
						else if (supportTransform.name.Contains(supportAnimal2Name))
						{
							Type1Controller.getHit(1,
                                                        2);
						}
					}
			}
			if(targetAnimal.CompareTag("Type2Animal"))
			{
				if (supportTransform.name.Contains(supportAnimal1Name))
				{
					Type2Controller.getHit(1,
                                                        1);
				}
				else if (supportTransform.name.Contains(supportAnimal2Name))
				{
					Type2Controller.getHit(1,
                                                        2);
				}
			}
			if(targetAnimal.CompareTag("Type3Animal"))
			{
				// Type3 targets are hit with the number of the support animal that delivers it.
				Type3Controller.getHit(1,
                                                        supportTransform.name.Contains(supportAnimal1Name) ? 1 : 2);
			}
		}
	}
	
	//Set the attack mode bool for the support animal
	void setAttackMode(bool attackModeStatus)
	{
		if(attackModeStatus == false)
		{
			attackMode = false;
			targetAnimal = null;
		}
		else
		{
			attackMode = true;
		}
	}
	
	public void setAttackTarget(GameObject enemy)
	{
		if(enemy != null)
		{
			targetAnimal = enemy;
			
			if(targetAnimal.CompareTag("Type1Animal"))
			{
				Type1Controller = targetAnimal.GetComponent<Type1NPCAnimalController>();
				
				// Larger animals get a longer reach, because their bodies keep the support animal
				// further away from their centres.
				if(targetAnimal.name.Contains("Rhino") || targetAnimal.name.Contains("Elephant"))
				{
					attackRange = 3f;
				}
				else
				{
					attackRange = 2.6f;
				}
			}
			else if(targetAnimal.CompareTag("Type2Animal"))
			{
				Type2Controller = targetAnimal.GetComponent<Type2NPCAnimalController>();
				
				attackRange = 2.3f;
			}
			else if(targetAnimal.CompareTag("Type3Animal"))
			{
				Type3Controller = targetAnimal.GetComponent<Type3NPCAnimalController>();
				attackRange = 3f;
			}
			
			// attackRange keeps the last value set for a target, even after the attack ends; the
			// value of 5 set in Start only holds until the first target is chosen.
			setAttackMode(true);
		}
	}
	
	void isAttackFalse()
	{
		isAttack = false;
		
		//Go back to the idle animation
		idleAnimation();
	}
	
	void lookAtPosition(float rotateSpeed)
	{
		rot = Quaternion.LookRotation(moveDirection);
		
		// Only the yaw is kept, so the animal turns flat and never pitches toward a target that
		// sits higher or lower.
		rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
		
		// The Slerp factor is deltaTime times speed, so turning eases in: at followTurnSpeed 10
		// and a 0.02 step, each tick closes about 20% of the remaining angle.
		supportTransform.rotation = Quaternion.Slerp(supportTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}
	
	public void runEffectBack()
	{
	}

	public void runEffectFront()
	{
	}

	public void setSlowMotion()
	{
	}

	public void enableCollider()
	{
		
	}

	public void disableCollider()
	{
		
	}
	
	public void chargeAttackEffect()
	{
	}

	public void resetSlowMotion()
	{
	}

	public void enableTrails()
	{
	}

	public void disableTrails()
	{
	}
}
