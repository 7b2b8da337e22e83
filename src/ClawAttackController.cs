using UnityEngine;
using System;


public class ClawAttackController : MonoBehaviour {

	// claw object
    public GameObject claw;
	// Event Handler
	private EventHandler eventHandler;
	// Animation Controller
	private PlayerAnimationController playerAnimationController;
	// claw box collider
	private BoxCollider clawCollider;
	// Blood Effect
	private GameObject bloodEffect;


	/// <summary>
	/// The claw collider starts disabled and non-trigger, and only enableCollider arms it.
	/// </summary>
	void Awake(){
		playerAnimationController = GetComponentInParent<PlayerAnimationController> ();
		clawCollider = claw.GetComponent<BoxCollider> ();
		disableCollider ();
		disableTrails ();
	}

	void Start () {
		eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
		bloodEffect = (GameObject)Resources.Load("BloodSplat");
	}

	void OnTriggerEnter(Collider obj){
		// The heavy attack ignores trigger colliders, so only animal bodies count. Disabling the
		// collider first limits a swing to one animal.
		if ((playerAnimationController.animAccess.GetBool ("IsAttack2")) && (obj.isTrigger == false)) {
			// enemy stays null when no animal tag matched, and setSupportAttackTarget is still
			// called with it.
			GameObject enemy = null;
			if (obj.CompareTag ("Type1Animal")) {
				disableCollider ();
				//spawn blood
				Instantiate(bloodEffect,obj.transform.position,Quaternion.identity);
				// call animal get hit function
				obj.GetComponent<Type1NPCAnimalController> ().getHit (0, 0);
				// Charge attack bar
				eventHandler.chargeAttackBar ();
				enemy = obj.gameObject;
			}else if (obj.CompareTag ("Type2Animal")) {
				disableCollider ();
				//spawn blood
				Instantiate(bloodEffect,obj.transform.position,Quaternion.identity);
				// call animal get hit function
				obj.GetComponent<Type2NPCAnimalController> ().getHit (0, 0);
				// Charge attack bar
				eventHandler.chargeAttackBar ();
				enemy = obj.gameObject;
			}else if (obj.CompareTag ("Type3Animal")) {
				disableCollider ();
				if (!Constants.AttackFirstTime) {
					SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial::Quest1::AttackRatFirstTime");
					Constants.AttackFirstTime = true;
				}
				//spawn blood
				Instantiate(bloodEffect,obj.transform.position,Quaternion.identity);
				// call animal get hit function
				obj.GetComponent<Type3NPCAnimalController> ().getHit (0, 0);
				// Charge attack bar
				eventHandler.chargeAttackBar ();
				enemy = obj.gameObject;
			} 
			// set target for support animals
			setSupportAttackTarget(enemy);
		} else if (playerAnimationController.animAccess.GetBool ("IsAttack1")) {
			if (obj.CompareTag ("Type1Animal")){
				disableCollider ();
				//spawn blood
				Instantiate(bloodEffect,obj.transform.position,Quaternion.identity);
				GameObject.FindWithTag ("Manager").GetComponent<HealthManager>().instantEnemyDeath(obj.gameObject);
				obj.GetComponent<Type1NPCAnimalController> ().getHit (0, 0);
			}else if (obj.CompareTag ("Type2Animal")) {
				disableCollider ();
				//spawn blood
				Instantiate(bloodEffect,obj.transform.position,Quaternion.identity);
				GameObject.FindWithTag ("Manager").GetComponent<HealthManager>().instantEnemyDeath(obj.gameObject);
				obj.GetComponent<Type2NPCAnimalController> ().getHit (0, 0);
			}else if (obj.CompareTag ("Type3Animal")) {
				disableCollider ();
				//spawn blood
				Instantiate(bloodEffect,obj.transform.position,Quaternion.identity);
				GameObject.FindWithTag ("Manager").GetComponent<HealthManager>().instantEnemyDeath(obj.gameObject);
				obj.GetComponent<Type3NPCAnimalController> ().getHit (0, 0);
				}
		}
	}
		
	/** Set target for support animals 
	*It sets target to second child if it is currently alive and active in game
	*Else child1 will be targeted for attack
	*/
	private void setSupportAttackTarget(GameObject enemy){
		if (UserPrefs.supportAnimal1) {
			GameObject.FindWithTag ("SupportPlayer1").GetComponent<SupportController> ().setAttackTarget (enemy);
		}
		// Support 2 gets the target when either support flag is set.
		if ((UserPrefs.supportAnimal2) || (UserPrefs.supportAnimal1)) {
			GameObject.FindWithTag ("SupportPlayer2").GetComponent<SupportController> ().setAttackTarget (enemy);
		}
	}

	// Enable particles effects
	public void enableTrails(){
	}

	// Disable particles effects
	public void disableTrails(){
	}

	// Disable or enable claw colliders
	public void enableCollider(){
		// isTrigger must be true for OnTriggerEnter to fire. disableCollider reverses both
		// settings.
		clawCollider.isTrigger = true;
		clawCollider.enabled = true;
	}

	// Disable or enable claw colliders
	public void disableCollider(){
		clawCollider.enabled = false;
		clawCollider.isTrigger = false;
	}
}
