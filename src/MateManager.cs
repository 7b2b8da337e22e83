using UnityEngine;

/// <summary>
/// The mate button's lock icon, taken away once the mate is available.
/// </summary>
public class MateManager : MonoBehaviour
{
	public GameObject lockIcon;

	public void setLockIconFalse ()
	{
		if (lockIcon != null) {
			lockIcon.SetActive (false);
		}
	}
}
