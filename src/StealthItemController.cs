/*
 * While switched on, moves the stealth pickup up and down between world heights 0.4 and 1.0 at 0.2
 * units per second; setSwitch turns the motion on and off.
 */
using UnityEngine;

public class StealthItemController : MonoBehaviour
{

	private Transform effectTransform;
	
	private float upperHeightLimit;
	private float lowerHeightLimit;
	private float translateFactor;
	private bool translateDirection;
	private bool turnOn;
	
	private void Awake ()
	{
		effectTransform = transform;
		
		upperHeightLimit = 1.0f;
		lowerHeightLimit = 0.4f;
		translateFactor = 0.2f;
		
		translateDirection = false;
		turnOn = false;
	}
	
	private void LateUpdate ()
	{
		if (turnOn) {
			// true means moving down toward the lower limit. Reaching either limit only flips the
			// direction, so each turn takes one frame without movement.
			if (translateDirection) {
				if (effectTransform.position.y > lowerHeightLimit) {
					effectTransform.Translate (new Vector3 (0, Time.deltaTime * -translateFactor, 0));
				} else {
					translateDirection = false;
				}
			} else {
				if (effectTransform.position.y < upperHeightLimit) {
					effectTransform.Translate (new Vector3 (0, Time.deltaTime * translateFactor, 0));
				} else {
					translateDirection = true;
				}
			}
		}
	}
	
	public void setSwitch (bool mode)
	{
		turnOn = mode;
	}
}
