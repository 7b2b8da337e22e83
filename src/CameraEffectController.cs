using UnityEngine;

/// <summary>
/// On the player: while permitted, the main camera leaves SmoothFollow and eases to a close-up
/// in front of the player; when the permission ends the camera is handed back to SmoothFollow.
/// </summary>
public class CameraEffectController : MonoBehaviour
{
	public float closeDistance = 3f;
	public float closeHeight = 1.5f;
	public float lerpSpeed = 3f;

	private bool lerpPermission;
	private bool handBack;

	public void setLerpPermission (bool permission)
	{
		lerpPermission = permission;
		handBack = !permission;
	}

	void LateUpdate ()
	{
		Camera mainCamera = Camera.main;
		if (mainCamera == null) {
			return;
		}
		SmoothFollow follow = mainCamera.GetComponent<SmoothFollow> ();
		if (lerpPermission) {
			if (follow != null) {
				follow.enabled = false;
			}
			Vector3 closeUp = transform.position + transform.forward * closeDistance + new Vector3 (0f, closeHeight, 0f);
			mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, closeUp, Time.deltaTime * lerpSpeed);
			mainCamera.transform.LookAt (transform);
		} else if (handBack) {
			// A frame after the permission ends, so it comes after the callers' own reset.
			handBack = false;
			if (follow != null) {
				follow.enabled = true;
			}
		}
	}
}
