/*
 * Shows the sleep button panel when the player enters this trigger, but only once ten seconds have
 * passed since timeStamp. Any exit from the trigger hides it.
 */
using UnityEngine;

public class
SleepController : MonoBehaviour {
	public static float timeStamp;
	private CanvasGroup sleepButtonPanel;
	private static float sleepInterval;
	private float sleepProgressRate;

	// Use this for initialization
	void Start () {
		sleepButtonPanel = GameObject.FindWithTag ("SleepButtonPanel").GetComponent<CanvasGroup> ();
		hidePanel ();
		sleepInterval = 10.0f;
		sleepProgressRate = 0.0335f;
	}

	public void hidePanel() {
		sleepButtonPanel.alpha = 0;
		sleepButtonPanel.interactable = false;
		sleepButtonPanel.blocksRaycasts = false;
	}

	void OnTriggerEnter (Collider collisionInfo) {
		// timeStamp is static and shared by all instances; with a timeStamp of 20, the panel can
		// show only after Time.time passes 30.
		if (collisionInfo.CompareTag ("Player") && Time.time > (timeStamp + sleepInterval)) {
			sleepButtonPanel.alpha = 1;
			sleepButtonPanel.interactable = true;
			sleepButtonPanel.blocksRaycasts = true;
		}
	}

	void OnTriggerExit (Collider collisionInfo) {
		// Any collider leaving the trigger hides the panel, not only the player.
		hidePanel ();
	}
}
