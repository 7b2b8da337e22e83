/*
 * Opens the upgrade buy panel while the player stands in this trigger, closes it on exit, and
 * records presence in InEvolveArea. Entering also reports progress 1 to the QuestManager. It
 * starts a coroutine that polls every half second until an object tagged OptionsMenu exists.
 * Exiting stops that coroutine and resets the options button sprite. Start hides the panel shortly
 * after loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class EvolveShopController : MonoBehaviour {

	private GameObject player;
	
	private QuestManager questMgr;
	
	public Image btn_options;
	
	public Sprite btn_PressedState;
	
	public Sprite btn_NormalState;
	
	public GameObject upgradeBuyPanel;
	
	private bool inEvolveArea;
	
	public bool InEvolveArea {
		
		get {
			return inEvolveArea;
		}
		set {
			inEvolveArea = value;
		}
	}

	// Use this for initialization
	void Start () {
		
		player = GameObject.FindGameObjectWithTag ("Player");
		
		questMgr = GameObject.FindGameObjectWithTag ("Manager").GetComponent<QuestManager>();
		
		Invoke ("DestroyUpgradePanel", 0.01f);

	}
	
	
	void OnTriggerEnter(Collider other) {
		// Only the object found by tag at Start counts, so a player spawned later is ignored.
		if (other.gameObject.Equals(player)) {
			
			questMgr.updateQuest(1);
			
			StartCoroutine (blink ());
			
			inEvolveArea = true;
			
			upgradeBuyPanel.SetActive(true);
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject.Equals(player)) {
			
			inEvolveArea = false;
			
			StopAllCoroutines();
			
			upgradeBuyPanel.SetActive(false);
			
			btn_options.sprite = btn_NormalState;
			
		}
	}
	
	IEnumerator blink() {
		
		while (!GameObject.FindGameObjectWithTag("OptionsMenu")) {
			
			yield return new WaitForSeconds(0.5f);
		}
		
	}
	
	private void DestroyUpgradePanel(){
		
		upgradeBuyPanel.SetActive(false);
	}


}
