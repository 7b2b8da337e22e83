using UnityEngine;

/// <summary>
/// The menu scene's camera; MoveBack returns it to the main menu view it started at.
/// </summary>
public class LionSelectionCamera : MonoBehaviour
{
	private Vector3 menuPosition;
	private Quaternion menuRotation;

	void Start ()
	{
		menuPosition = transform.position;
		menuRotation = transform.rotation;
	}

	public void MoveBack ()
	{
		transform.position = menuPosition;
		transform.rotation = menuRotation;
	}
}
