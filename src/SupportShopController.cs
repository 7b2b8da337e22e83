using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// Support shop that toggles and handles the custom child animals
// by activating the right scripts.
public class SupportShopController : MonoBehaviour {
	GameObject player;
	GameObject supportPlayer1;
	GameObject supportPlayer2;
	QuestManager questMgr;
	public Image btn_options;
	public Sprite btn_PressedState;
	public Sprite btn_NormalState;
	private GameObject upgradeBuyPanel;

	// Use this for initialization
	void Awake () {
		// Each tag looked up here must be on an object present when the scene loads, or the calls
		// below fail on null.
		supportPlayer1 = GameObject.FindGameObjectWithTag("SupportPlayer1");
		supportPlayer2 = GameObject.FindGameObjectWithTag("SupportPlayer2");
		player = GameObject.FindGameObjectWithTag("Player");
		upgradeBuyPanel = GameObject.FindGameObjectWithTag("UpgradeOrBuyPanel");
		
		questMgr = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();

		//check if child animals are already unlocked
		if(UserPrefs.supportAnimal1){
			unlockChild1();
		}

		if(UserPrefs.supportAnimal2){
			unlockChild2();
		}

		//destroy shop if all animals are unlocked
		destroyIfUnlocked();
	}

	void Start(){
		//get reference to the player
		player = GameObject.FindGameObjectWithTag("Player");
		// Reloads the first animal's flag from saved prefs, keeping the current value as the
		// default when nothing is saved.
		UserPrefs.supportAnimal1 = PreviewLabs.PlayerPrefs.GetBool("supportAnimal1", UserPrefs.supportAnimal1);
		
		//check if child animals are already unlocked
		if(UserPrefs.supportAnimal1){
			unlockChild1();
			if(UserPrefs.supportAnimal2)
				unlockChild2();
		}
	}

	//update quests and activate game objects
	void OnTriggerEnter(Collider other) {
		// Only the object found with the Player tag opens the panel; other colliders are ignored.
		if(other.gameObject.Equals(player)){
			//update quest
			questMgr.updateQuest(0);

			StartCoroutine(blink());
			upgradeBuyPanel.SetActive(true);
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.Equals(player)){
			upgradeBuyPanel.SetActive(false);
			// Stops the blink coroutine, then resets the button so it never stays on the pressed
			// sprite.
			StopAllCoroutines();
			btn_options.sprite = btn_NormalState;
		}
	}

	//unlock and destory shop
	public void unlockChild1(){
		// Does not set the saved flag; the shop is removed only once both flags are already true.
		supportPlayer1.GetComponent<SupportController>().enabled = true;
		destroyIfUnlocked();
	}

	//unlock and destroy shop
	public void unlockChild2(){
		supportPlayer2.GetComponent<SupportController>().enabled = true;
		destroyIfUnlocked();
	}

	//destroy shop if all animals unlocked
	void destroyIfUnlocked(){
		if(UserPrefs.supportAnimal1&&UserPrefs.supportAnimal2){
			// Turning kinematic off hands both animals over to physics.
			supportPlayer1.GetComponent<Rigidbody>().isKinematic = false;
			supportPlayer2.GetComponent<Rigidbody>().isKinematic = false;
			// Destroy takes effect at the end of the frame, so the lookup below still runs.
			Destroy(gameObject);

			if(GameObject.FindGameObjectWithTag("OptionsMenu"))
				Destroy(GameObject.FindGameObjectWithTag("OptionsMenu"));
		}
	}

	//Blink the buy/update button
	IEnumerator blink(){
		// Flips the sprite every 0.5 s until an object tagged OptionsMenu exists or trigger exit
		// stops it.
		while(!GameObject.FindGameObjectWithTag("OptionsMenu")){
			if(btn_options.sprite.Equals(btn_NormalState)){
				btn_options.sprite = btn_PressedState;
			}
			else{
				btn_options.sprite = btn_NormalState;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
