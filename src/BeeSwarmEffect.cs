/*
 * Shows the bee particle swarm and spins it only while the tagged player is within 15 units,
 * checked on every physics step.
 */
using UnityEngine;

public class BeeSwarmEffect : MonoBehaviour
{
	private GameObject player;
	private Transform bees;
	private ParticleSystem particleHoneyBee;
	private float rotateSpeed;
	private float distanceFromPlayer;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		particleHoneyBee = gameObject.GetComponent<ParticleSystem> ();
		bees = transform;
		rotateSpeed = 30f;
		distanceFromPlayer = 15f;
	}

	void FixedUpdate ()
	{
		if (Vector3.Distance (bees.position, player.transform.position) < distanceFromPlayer) {
			particleHoneyBee.enableEmission = true;
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the spin stays at 30
			// degrees per second on two axes.
			bees.Rotate (Time.deltaTime * rotateSpeed, Time.deltaTime * rotateSpeed, 0);
		} else {
			particleHoneyBee.enableEmission = false;
		}
	}
}
