/*
 * Shows the drink button panel while the player is inside this trigger and hides it when the
 * player leaves. Alpha, interactability and raycast blocking on the CanvasGroup are switched
 * together. Entering also hands this object to the manager's EventHandler as its Pool.
 */
using UnityEngine;
using System;

public class DrinkTrigger : MonoBehaviour {

	private CanvasGroup drinkPanel;

	private EventHandler handler;

	// Use this for initialization
	void Start () {

		drinkPanel = GameObject.FindWithTag("DrinkButtonPanel").GetComponent<CanvasGroup>();
		
		handler = GameObject.FindGameObjectWithTag("Manager").GetComponent<EventHandler>();
		
		// Start hides the panel, so it appears only once the player enters.
		drinkPanel.alpha = 0.0f;

		drinkPanel.interactable = false;
		
		drinkPanel.blocksRaycasts = false;
	}
	
	
	void OnTriggerEnter (Collider collisionInfo) {
		
		if (collisionInfo.gameObject.CompareTag ("Player")) {
			drinkPanel.alpha = 1.0f;
			drinkPanel.interactable = true;
			
			drinkPanel.blocksRaycasts = true;
			
			handler.Pool = gameObject;
		}
	}
	
	/// <summary>
	/// Only the player leaving hides the panel.
	/// </summary>
	void OnTriggerExit(Collider collisionInfo){
		// Leaving does not clear handler.Pool, so it keeps pointing at the last pool entered.
		if (!collisionInfo.gameObject.CompareTag ("Player"))
			return;
		
		drinkPanel.alpha = 0.0f;
		drinkPanel.interactable = false;
		
		drinkPanel.blocksRaycasts = false;
		
	}

}
