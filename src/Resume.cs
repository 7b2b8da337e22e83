using UnityEngine;

public class Resume : MonoBehaviour {

	public Resume () {

	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only restores time. The controls that PauseResume.pauseGame turned off stay off.
	/// </summary>
	public void resumeGame()
	{
		Time.timeScale = 1;
	}
}
