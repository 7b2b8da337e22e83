using UnityEngine;
/// <summary>
/// This class handles the calls from the Pause and Resume PopupPanel
/// </summary>

public class PauseResume : MonoBehaviour {

	//UI Buttons
	public GameObject stinkbombbtn, runbtn ,attackbtn ,pausebtn;

	public GameObject Joystick;
	EasyMobileJoystick joyStick;
	// Use this for initialization
	void Start () {
		// Needs an object tagged Joystick that has an EasyMobileJoystick, or later pause calls
		// throw.
		joyStick = GameObject.FindWithTag ("Joystick").GetComponent<EasyMobileJoystick> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// This modifies the canvasgroups and sets Time scale to 0, basically freezing the game
	/// </summary>
	/// 
	public void pauseGame()
	{
		// Stops scaled time. Run, attack and pause then stop taking input, and with blocksRaycasts
		// off taps pass through them.
		Time.timeScale = 0;
		//Freeze UI
		runbtn.GetComponent<CanvasGroup> ().interactable = false;
		runbtn.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		attackbtn.GetComponent<CanvasGroup> ().interactable = false;
		attackbtn.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		pausebtn.GetComponent<CanvasGroup> ().interactable = false;
		pausebtn.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		joyStick.pause = true;
		// Needs an object tagged radar that has a RadarNew component. The same holds in
		// resumeGame.
		GameObject.FindWithTag ("radar").GetComponent<RadarNew>().pause();
		// Scaled time stands still while paused, so the ad waits 3 s of real time.
		StartCoroutine (requestAdAfter (3.0f));
	}


	/// <summary>
	/// This modifies the canvasgroups and sets Time scale to 1, basically, unfreezing the game
	/// </summary>
	public void resumeGame()
	{
		// Mirrors pauseGame step for step, so any control frozen there must be restored here.
		Time.timeScale = 1;
		//Resume UI
		runbtn.GetComponent<CanvasGroup> ().interactable = true;
		runbtn.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		attackbtn.GetComponent<CanvasGroup> ().interactable = true;
		attackbtn.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		pausebtn.GetComponent<CanvasGroup> ().interactable = true;
		pausebtn.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		joyStick.pause = false;
		GameObject.FindWithTag ("radar").GetComponent<RadarNew>().resume();
		// The pause's ad belongs to the pause: one not yet shown is dropped.
		StopAllCoroutines ();
	}


	private void requestAd(){
		AdsManager.Instance.DisplayAd ();
	}

	System.Collections.IEnumerator requestAdAfter(float seconds){
		float due = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < due)
			yield return null;
		requestAd ();
	}
}
