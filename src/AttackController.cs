using UnityEngine;

public class AttackController : MonoBehaviour {

	// Attack Effect
	private GameObject attackSpark;
	// Attack Collider
	private BoxCollider boxCollider;

	// Use this for initialization
	void Start () {
		attackSpark = (GameObject)Resources.Load("Effects/AttackSpark");
		boxCollider = GetComponent<BoxCollider> ();
		boxCollider.enabled = false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// The flag is consumed once per attack, arming the collider for a single cage hit.
		if (Variables.isAttackCage) {
			Variables.isAttackCage = false;
			boxCollider.enabled = true;
		}
	}


	// Trigger to attack cage
	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Cage")) {
			Instantiate(attackSpark, transform.position, attackSpark.transform.rotation);
			other.GetComponent<CageController> ().getHit ();
		}
	}

	// Disable collider
	private void OnTriggerExit(Collider other)
	{
		// Leaving the cage disarms the collider until the next attack sets the flag.
		if (other.CompareTag ("Cage")) {
			boxCollider.enabled = false;
		}
	}
}
