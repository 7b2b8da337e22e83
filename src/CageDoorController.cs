/*
 * Flings the door upward once with a force of 100 as soon as it exists, spins it at a random 25 to
 * 50 degrees per second on two axes, and removes it after five seconds.
 */
using UnityEngine;

public class CageDoorController : MonoBehaviour
{
	private Rigidbody doorRigidBody;
	private Transform doorTransform;
	
	private int force;
	private float rotationAngle;
	
	private void Awake ()
	{
		doorRigidBody = GetComponent<Rigidbody> ();
		doorTransform = transform;
		
		force = 100;
		
		rotationAngle = Random.Range (25f, 50f);
		
		blowAwayDoor ();
		Destroy (gameObject, 5f);
	}
	
	private void Update ()
	{
		doorTransform.Rotate (rotationAngle * Time.deltaTime, rotationAngle * Time.deltaTime, 0);
	}
	
	private void blowAwayDoor ()
	{
		doorRigidBody.AddForce (transform.up * force);
	}
}
