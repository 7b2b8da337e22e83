/*
 * Plain data record of an animal's ID, position and rotation.
 */
using UnityEngine;

public class PreyBO{

	public int animalID;

	public Vector3 animalPosition;

	public Quaternion animalRotation;
}
