using UnityEngine;

/*
* This script manages trapped animal which comes out from the cage
*/
public class CageTrappedAnimal : MonoBehaviour {

	Animator animalAnim;
	Transform animalTransform;
	float translateFactor;
	bool runFlag;

	private void Awake() {

		animalAnim = GetComponent<Animator>();
		animalTransform = transform;
		translateFactor = 3f;
		runFlag = false;

	}

	// Update is called once per frame
	private void Update () {

		// Once freed, the animal moves forward at translateFactor units per second.
		if(runFlag) {
			animalTransform.position += animalTransform.forward * Time.deltaTime * translateFactor;
		}
	}

	private void idleAnimation() {
		animalAnim.SetBool("IsLocomotion", false);
		animalAnim.SetBool("IsIdle", true);
	}

	private void locomotionAnimation() {
		animalAnim.SetBool("IsIdle", false);
		animalAnim.SetBool("IsLocomotion", true);
	}

	/// <summary>
	/// Sets the run flag and the locomotion animation together so movement and animation start on
	/// the same frame.
	/// </summary>
	public void setAnimalFree() {
		runFlag = true;
		locomotionAnimation();
		animalAnim.SetFloat("Speed", 1);
	}

}
