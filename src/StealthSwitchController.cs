/*
 * Turns the parent stealth item's movement and smoke particles on while the player is inside this
 * trigger, and off again when it leaves.
 */
using UnityEngine;

public class StealthSwitchController : MonoBehaviour
{

	private StealthItemController parentStealthItemController;
	private ParticleSystem smokeEffect;
	
	private void Awake ()
	{
		// Needs a parent carrying StealthItemController with a particle system under it; emission
		// starts off.
		parentStealthItemController = transform.parent.GetComponent<StealthItemController> ();
		smokeEffect = transform.parent.GetComponentInChildren<ParticleSystem> ();
		smokeEffect.enableEmission = false;
	}
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			smokeEffect.enableEmission = true;
			parentStealthItemController.setSwitch (true);
		}
	}
	
	private void OnTriggerExit (Collider other)
	{
		if (other.CompareTag ("Player")) {
			smokeEffect.enableEmission = false;
			parentStealthItemController.setSwitch (false);
		}
	}
}
