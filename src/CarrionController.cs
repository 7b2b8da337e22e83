/*
 * Makes a carcass edible: while the player is inside its trigger volume the eat button panel is
 * shown, and leaving hides it. A call to bodyBeingEaten feeds hunger, awards 6 experience,
 * advances quest 18 and destroys the object. Start finds the managers, player and panel by tag, so
 * those tagged objects must exist by then.
 */
using UnityEngine;

public class CarrionController : MonoBehaviour {

	ExperienceManager experienceManager;
	EventHandler eventHandler; 
	GameObject player;

	Transform carrionTransform;

	CanvasGroup eatButtonPanel;
	UnityEngine.UI.Image eatProgressBar;

	float eatRange;
	bool isEaten;
	// Use this for initialization
	void Start () {

		experienceManager = GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>();
		
		eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
		
		player = GameObject.FindWithTag("Player");
		
		eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		
		carrionTransform = transform;
		
		eatRange = 2f;
		isEaten = false;

	}

	private void OnTriggerEnter(Collider other) {
		
		if(other.gameObject.CompareTag("Player")) {
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1f;
		}
	}

	private void OnTriggerExit(Collider other) {
		
		if(other.gameObject.CompareTag("Player")) {
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0f;
		}
	}

	public void bodyBeingEaten() {
		
		// isEaten makes the reward one-time, even if a second eat call arrives before Destroy
		// takes effect at the end of the frame.
		if(!isEaten) {
			isEaten = true;
			eventHandler.hungerGain(0.3f);
			dissolveBody();
		}
	}

	private void dissolveBody() {
		experienceManager.saveExp(6);
		
		QuestManager questmgr = GameObject.FindWithTag("Manager").GetComponent<QuestManager>();
		questmgr.updateQuest(18);
		
		Destroy(gameObject);
	}
}
