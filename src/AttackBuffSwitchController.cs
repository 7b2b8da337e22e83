/*
 * Turns the parent item's movement and flame particles on while the player is inside this trigger,
 * and off again when it leaves.
 */
using UnityEngine;

public class AttackBuffSwitchController : MonoBehaviour
{
	
	private AttackBuffItemController parentAttackBuffItemController;
	private ParticleSystem flameEffect;
	
	private void Awake ()
	{
		// Expects a parent carrying AttackBuffItemController with a particle system somewhere
		// under it; emission starts off.
		parentAttackBuffItemController = transform.parent.GetComponent<AttackBuffItemController> ();
		flameEffect = transform.parent.GetComponentInChildren<ParticleSystem> ();
		flameEffect.enableEmission = false;
	}
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			flameEffect.enableEmission = true;
			parentAttackBuffItemController.setSwitch (true);
		}
	}
	
	private void OnTriggerExit (Collider other)
	{
		if (other.CompareTag ("Player")) {
			flameEffect.enableEmission = false;
			parentAttackBuffItemController.setSwitch (false);
		}
	}
}
