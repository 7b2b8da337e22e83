/*
 * Plain data record of a power-up's ID, position and rotation.
 */
using UnityEngine;

public class PowerUpBO {

	public int powerUpID;

	public Vector3 powerUpPosition;

	public Quaternion powerUpRotation;

}
