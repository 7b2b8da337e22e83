/*
 * Turns on the callout's child camera three seconds after showCallout; at experience level 0 the
 * tutorial receives this object instead.
 */
using UnityEngine;

public class QuestPanelCalloutController : MonoBehaviour {
	bool isInvoked;
	// Use this for initialization
	void Start () {
		// Destroy takes effect at the end of the frame, so the level check below still runs.
		if (ExperienceManager.currentQuest > 0) {
			Destroy(gameObject);
		}
		if (ExperienceManager.currentExpLevel == 0) {
			GameObject.FindWithTag ("Tutorial").GetComponentInChildren<CancelTutorial>().setQuestPanel(gameObject);
		} else {
			showCallout();
		}
	}

	public void showCallout() {
		Invoke("show",3.0f);
	}

	void show() {
		isInvoked = true;
		gameObject.transform.FindChild("Camera").gameObject.SetActive(true);
	}
}
