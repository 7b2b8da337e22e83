/*
 * Runs a timed attack buff as a spinning effect attached above the player. Awake raises the shared
 * Variables.isAttackBuff flag and fills the timer, and LateUpdate spins the effect and drains the
 * timer. Once the timer runs out, the flag is cleared and the effect is destroyed.
 */
using UnityEngine;

public class AttackBuffEffectController : MonoBehaviour
{
	private GameObject player;
	private Transform effectTransform;
	
	private int rotationFactor;
	
	private int totalAttackBuffTimer;
	private float currentAttackBuffTimer;
	private float attackBuffDecrementRate;
	
	private void Awake ()
	{
		effectTransform = transform;
		rotationFactor = 15;
		totalAttackBuffTimer = 10;
		attackBuffDecrementRate = 0.3f;
		currentAttackBuffTimer = totalAttackBuffTimer;
		Variables.isAttackBuff = true;
	}
	
	private void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		effectTransform.parent = player.transform;
		effectTransform.localPosition = new Vector3 (0, 0.45f, 0);
	}
	
	private void LateUpdate ()
	{
		if (Variables.isAttackBuff) {
			effectTransform.Rotate (rotationFactor * 2 * Time.deltaTime, rotationFactor * 4 * Time.deltaTime, 0);
			if (currentAttackBuffTimer > 0) {
				// At 0.3 per second the 10-unit timer lasts about 33 seconds of game time, unless
				// resetAttackBuffTimer refills it.
				currentAttackBuffTimer -= Time.deltaTime * attackBuffDecrementRate;
			} else {
				endAttackBuff ();
			}
		}
	}
	
	public void resetAttackBuffTimer ()
	{
		currentAttackBuffTimer = totalAttackBuffTimer;
	}

	private void endAttackBuff ()
	{
		Variables.isAttackBuff = false;
		Destroy (gameObject);
	}
}
