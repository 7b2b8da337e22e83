/*
 * Runs a three-wolf selection screen. Start finds the models Tiger_1 to Tiger_3, and Init places
 * them on their stands, highlights the saved choice and moves a spotlight over it. A click on a
 * different Player-tagged model saves its index, moves the highlight and spotlight, refreshes the
 * stats panel and plays a click sound. Delayed Invoke callbacks then set the models back to idle.
 * Each helper from stopPlayer down returns at once when backToMainMenu is true, and prevWolf keeps
 * the earlier choice for the respawn, smoke and idle steps.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectionScript : MonoBehaviour {

	public GameObject camViewPos, camPos;
	public GameObject[] RespawnPositions, WolfPositions;
	private GameObject[] Wolves;
	private GameObject[] highlightCircles;
	private int currWolf, prevWolf;
	private GameObject wolfObject;
	Hashtable iTweenArgs;
	private bool wolfInFront, isLocomotive;
	public bool initialized;
	private CanvasGroup unlockCG , lockCG;
	public GameObject playerSelectionLight;
	public bool backToMainMenu;
	private GameObject smokeEffect;

	/// <summary>
	/// Only the first script to wake sets this; later copies leave it pointing at the first.
	/// </summary>
	public static PlayerSelectionScript instance;

	void Awake(){
		if (instance == null) {
			instance = this;
		}
		// Sized here so the arrays exist before Start fills them; index 0, 1 and 2 stand for
		// Tiger_1, Tiger_2 and Tiger_3 throughout.
		Wolves = new GameObject[3];
		highlightCircles = new GameObject[3];
	}

	void Start(){
		backToMainMenu = false;
		smokeEffect = (GameObject)Resources.Load ("Effects/WolfSelectionSmokeEffect");
		Wolves [0] = GameObject.Find ("Tiger_1");
		Wolves [1] = GameObject.Find ("Tiger_2");
		Wolves [2] = GameObject.Find ("Tiger_3");
		
		highlightCircles[0] = Wolves[0].transform.FindChild("HighlightCircle").gameObject;
		highlightCircles[1] = Wolves[1].transform.FindChild("HighlightCircle").gameObject;
		highlightCircles[2] = Wolves[2].transform.FindChild("HighlightCircle").gameObject;
		highlightCircles[0].gameObject.GetComponent<MeshRenderer>().enabled = true;
		highlightCircles[1].gameObject.GetComponent<MeshRenderer>().enabled = true;
		highlightCircles[2].gameObject.GetComponent<MeshRenderer>().enabled = true;
		wolfInFront = true;
		Init();
	}

	public void Init() {
		Wolves [0].transform.position = WolfPositions [0].transform.position;
		Wolves [1].transform.position = WolfPositions [1].transform.position;
		Wolves [2].transform.position = WolfPositions [2].transform.position;
		// The saved ID indexes Wolves and highlightCircles, so it must be 0, 1 or 2.
		currWolf = UserPrefs.playerID;
		prevWolf = 0;
		wolfInFront = true;
		for(int i = 0; i < 3; i++){
			if(i.Equals(currWolf)){
				highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
			}else{
				highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
				highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
			}
		}
		// The light keeps a fixed height of 11.11 and takes only x and z from the chosen wolf; a
		// wolf at (4, 0, -2) puts it at (4, 11.11, -2).
		playerSelectionLight.transform.position = new Vector3(Wolves[currWolf].transform.position.x, 11.11f, Wolves[currWolf].transform.position.z);
	}

	void Update() {
		if (Input.GetMouseButtonDown (0)) {
			Ray _ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit _hit;
			if (Physics.Raycast (_ray, out _hit)) {
				GameObject selectTarget = _hit.collider.gameObject;
				if (selectTarget.CompareTag ("Player")) {
					// wolfInFront is cleared below and set again by InFront in the same call. If
					// backToMainMenu is true, InFront returns early, so every later click stays
					// ignored.
					if(wolfInFront){
						// Clicking the wolf that is already selected changes nothing.
						if(selectTarget.name.Equals(Wolves[currWolf].name)){
							return;
						}
						wolfObject = selectTarget;
						wolfInFront = false;
						// The old index is saved before currWolf changes, because the respawn,
						// smoke and idle callbacks act on the wolf that was replaced.
						prevWolf = currWolf;
						MoveOutOfFocus();
						// A Player-tagged object with any other name leaves currWolf unchanged,
						// but the steps below still run.
						if (wolfObject.name.Equals("Tiger_1")){
							currWolf = 0;
						}else if (wolfObject.name.Equals("Tiger_2")){
							currWolf = 1;
						}else if (wolfObject.name.Equals("Tiger_3")){
							currWolf = 2;
						}
						// The choice is written to storage at once, so it survives leaving the
						// screen.
						UserPrefs.playerID = currWolf;
						UserPrefs.Save ();
						for(int i = 0; i < 3; i++){
							if(i.Equals(currWolf)){
								highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
							}else{
								highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
								highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
							}
						}
						GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
						playerSelectionLight.transform.position = new Vector3(Wolves[currWolf].transform.position.x, 11.11f, Wolves[currWolf].transform.position.z);
						GameObject tmpGO = GameObject.FindWithTag("PlayerSelectionMenu");
						// The stats panel is optional; without it the selection still goes
						// through.
						if(tmpGO != null){
							tmpGO.GetComponent<PlayerSelectionListener>().SetStats(currWolf);
						}
						InFront();
						// stopPlayer reads wolfObject when it fires. A second pick within 1.5 s
						// therefore makes the earlier pending call idle the newer wolf.
						Invoke ("stopPlayer", 1.5f);
					}
				}
			}
		}
	}

	void stopPlayer() {
		if (backToMainMenu) {
			return;
		}
		Animator tmpAnimator = wolfObject.GetComponent<Animator>();
		tmpAnimator.SetBool("IsIdle", true);
		tmpAnimator.SetBool("IsLocomotion", false);
	}

	void stopPrevPlayer() {
		if (backToMainMenu) {
			return;
		}
		Animator tmpAnimator = Wolves[prevWolf].GetComponent<Animator>();
		tmpAnimator.SetBool("IsIdle", true);
		tmpAnimator.SetBool("IsLocomotion", false);
	}
	
	void MoveOutOfFocus() {
		if (backToMainMenu) {
			return;
		}
		isLocomotive = true;
	}

	/// <summary>
	/// Sends the previous wolf back to its respawn point. The smoke waits 0.25 s for wolf 0, 0.15 s
	/// for wolf 1 and 0.2 s otherwise, and the wolf goes idle after 1.5 s.
	/// </summary>
	void MoveToOriginalPosition() {
		if (backToMainMenu) {
			return;
		}
		Wolves[prevWolf].transform.position = RespawnPositions[prevWolf].transform.position;
		if(prevWolf == 0){
			Invoke ("showSmoke", 0.25F);
		}else if(prevWolf == 1){
			Invoke ("showSmoke", 0.15F);
		}else{
			Invoke ("showSmoke", 0.2F);
		}
		Invoke ("stopPrevPlayer", 1.5f);
	}

	void showSmoke(){
		if (backToMainMenu) {
			return;
		}
		// The smoke appears wherever the previous wolf stands when it fires and uses the prefab's
		// own rotation.
		Instantiate (smokeEffect, Wolves[prevWolf].transform.position, smokeEffect.transform.rotation);
	}

	void NotLocomotive() {
		if (backToMainMenu) {
			return;
		}
		isLocomotive = false;
	}

	void InFront() {
		if (backToMainMenu) {
			return;
		}
		wolfInFront = true;
	}
}
