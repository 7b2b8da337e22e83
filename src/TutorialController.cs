using UnityEngine;

public class TutorialController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Runs only at experience level 0; Destroy is deferred, so the return is what skips the
		// rest.
		if (ExperienceManager.currentExpLevel != 0) {
			Destroy (this.gameObject);
			return;
		} else {
			if(GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().currentPhase == DayNightController.DayPhase.Night) //day night disable
			{
				GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().DisableNightEffect();
			}
			GameObject.FindWithTag("radar").GetComponent<RadarNew>().pause();
			// Play keeps running for 0.5 s before the pause.
			Invoke("pauseGame", 0.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void pauseGame(){
		GetComponent<PauseResume>().pauseGame();
	}
}
