/*
 * Steps first-time players through tutorial panels, one child CanvasGroup per entry in levels,
 * showing the current one at alpha 1. Progress lives in UserPrefs: tutorialLevel is the step,
 * tutorialLevelCheck the step last shown, tutorialDone ends it. Start hides the attack buttons and
 * replays setup up to the saved step; the OK button calls NextTut, which schedules LoadNext to
 * swap panels.
 */
using UnityEngine;
/*
 * Tutorial for first time users
 */
public class TutorialScript : MonoBehaviour
{
	
	/// <summary>
	/// Read once when the component is created; NextTut and LoadNext refresh it from UserPrefs.
	/// </summary>
	private int currTutLevel = UserPrefs.tutorialLevel;
	private int prevTutLevel;
	/// <summary>
	/// Child object names indexed by tutorial level; the count, 2, is the level at which the
	/// tutorial is finished.
	/// </summary>
	private string[] levels = {
		"JoyStick",
		"Attack"
	};
	private float alpha = 1.0f;
	private bool decrease = true;
	private int blinkMax = 5;
	
	private int currBlink = 0;
	private CanvasGroup animateCG;
	
	private GameObject btn_Attack;
	private GameObject btn_Run;
	private GameObject btn_Stealth;
	private GameObject btn_Options;
	private GameObject btn_ChargeAttack;
	private GameObject MateButtonPanel;
	
	
	/// <summary>
	/// Keeps the first instance; later ones leave it unchanged.
	/// </summary>
	public static TutorialScript instance = null;
	
	void Awake ()
	{
		if (instance == null)
			instance = this;
	}
	
	void Start ()
	{		
		// The attack button references are found only here, so SetTutorial relies on this branch
		// having run.
		if (!UserPrefs.tutorialDone) {
			btn_Attack = GameObject.Find ("btn_Attack");
			btn_Stealth = GameObject.Find ("btn_Stealth");
			MateButtonPanel = GameObject.Find ("MateButtonPanel");
			btn_ChargeAttack = GameObject.Find ("btn_ChargeAttack");

			btn_Attack.GetComponent<CanvasGroup>().interactable = false;
			btn_Attack.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Attack.GetComponent<CanvasGroup>().alpha = 0.0f;

			btn_ChargeAttack.GetComponent<CanvasGroup>().interactable = false;
			btn_ChargeAttack.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_ChargeAttack.GetComponent<CanvasGroup>().alpha = 0.0f;

			// Replays each step's setup from 0 to the saved level; level 1 hides, then shows, the
			// attack buttons.
			for (int i = 0; i <= currTutLevel; i++) {
				SetTutorial (i);
			}
			// At a saved level of 2 no index matches, so every panel stays hidden.
			for (int i = 0; i < levels.Length; i++) {
				if (i == currTutLevel) {
					GameObject go = this.gameObject.transform.FindChild (levels [i]).gameObject;
					go.GetComponent<CanvasGroup> ().alpha = 1.0f;
				} else {
					GameObject go = this.gameObject.transform.FindChild (levels [i]).gameObject;
					go.GetComponent<CanvasGroup> ().alpha = 0.0f;
				}
			}
		} else {
			GameObject go = this.gameObject.transform.FindChild (levels [0]).gameObject;
			go.GetComponent<CanvasGroup> ().alpha = 0.0f;
		}
		Invoke ("NextTutHandler", 5.0f);
	}

	/// <summary>
	/// Runs 5 s after being scheduled; only while tutorialLevel is ahead of tutorialLevelCheck does
	/// it bump the level, schedule LoadNext and reschedule itself.
	/// </summary>
	public void NextTutHandler(){
		if (UserPrefs.tutorialLevel > UserPrefs.tutorialLevelCheck) {
			UserPrefs.tutorialLevel++;
			UserPrefs.Save();
			Invoke ("LoadNext", 4.0f);
			Invoke ("NextTutHandler", 5.0f);
		}
	}


	
	/// <summary>
	/// At levels.Length LoadNext runs at once to mark the tutorial done; otherwise it waits 4 s, so
	/// NextTutHandler fires 1 s after it.
	/// </summary>
	public void NextTut ()
	{
		if (!UserPrefs.tutorialDone) {
			currTutLevel = UserPrefs.tutorialLevel;
			prevTutLevel = currTutLevel - 1;
			Invoke ("NextTutHandler", 5.0f);
			if (currTutLevel == levels.Length) {
				LoadNext ();
			} else {
				Invoke ("LoadNext", 4.0f);
			}
		}
	}
	
	private void LoadNext ()
	{
		// Keeps the check at the level, the value NextTutHandler compares against.
		UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
		UserPrefs.Save ();
		currTutLevel = UserPrefs.tutorialLevel;
		prevTutLevel = currTutLevel - 1;
		SetCG ();
		// Guards level 0 (previous -1); level 2 hides the Attack panel at index 1.
		if (prevTutLevel >= 0 && prevTutLevel < levels.Length) {
			GameObject go = this.gameObject.transform.FindChild (levels [prevTutLevel]).gameObject;
			go.GetComponent<CanvasGroup> ().alpha = 0.0f;
		}
		// Levels above levels.Length change nothing here.
		if (currTutLevel == levels.Length) {
			UserPrefs.tutorialDone = true;
			UserPrefs.Save ();
			return;
		} else if (currTutLevel < levels.Length) {
			GameObject go = this.gameObject.transform.FindChild (levels [currTutLevel]).gameObject;
			go.GetComponent<CanvasGroup> ().alpha = 1.0f;
			SetTutorial (currTutLevel);
		}
	}
	
	/// <summary>
	/// Level 0 hides and disables both attack buttons, level 1 shows and enables them; other values
	/// do nothing.
	/// </summary>
	private void SetTutorial (int tutLevel)
	{
		switch (tutLevel) {
		//joystick initialization goes here
		case 0:
			btn_Attack.GetComponent<CanvasGroup>().interactable = false;
			btn_Attack.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_Attack.GetComponent<CanvasGroup>().alpha = 0.0f;

			btn_ChargeAttack.GetComponent<CanvasGroup>().interactable = false;
			btn_ChargeAttack.GetComponent<CanvasGroup>().blocksRaycasts = false;
			btn_ChargeAttack.GetComponent<CanvasGroup>().alpha = 0.0f;
			break;
		//attack and charge attack button tutorial goes here
		case 1:
			btn_Attack.GetComponent<CanvasGroup>().interactable = true;
			btn_Attack.GetComponent<CanvasGroup>().blocksRaycasts = true;
			btn_Attack.GetComponent<CanvasGroup>().alpha = 1.0f;

			btn_ChargeAttack.GetComponent<CanvasGroup>().interactable = true;
			btn_ChargeAttack.GetComponent<CanvasGroup>().blocksRaycasts = true;
			btn_ChargeAttack.GetComponent<CanvasGroup>().alpha = 1.0f;
			break;
		}
	}
	/// <summary>
	/// At levels other than 1 animateCG keeps its earlier value.
	/// </summary>
	private void SetCG ()
	{
		switch (currTutLevel) {
		case 1:
			animateCG = btn_Attack.GetComponent<CanvasGroup> ();
		break;
		}
	}
	
	/// <summary>
	/// Toggles alpha between 0.5 and 1 every 0.3 s; each return to 1 counts a blink, so with
	/// blinkMax 5 it makes ten steps, then resets currBlink.
	/// </summary>
	private void RunAnimation ()
	{
		if (currBlink < blinkMax) {
			Invoke ("RunAnimation", 0.3f);
			if (decrease) {
				alpha = 0.5f;
				decrease = false;
			} else {
				alpha = 1.0f;
				decrease = true;
				currBlink++;
			}
		} else {
			currBlink = 0;
		}
	}

	public void onOkBtnClick(){
		NextTut ();
	}

	/// <summary>
	/// Hides the object tagged AttackPopUp and stops it taking input.
	/// </summary>
	public void HideAttack(){
		GameObject ChargeAttackCanvasGO = GameObject.FindGameObjectWithTag ("AttackPopUp");
		ChargeAttackCanvasGO.GetComponent<CanvasGroup>().interactable = false;
		ChargeAttackCanvasGO.GetComponent<CanvasGroup>().blocksRaycasts = false;
		ChargeAttackCanvasGO.GetComponent<CanvasGroup>().alpha = 0.0f;
	}
}
