/*
 * Tracks whether the player is digging and shows splash effects on every object tagged
 * WaterPlaneMesh while digging lasts. OnDigDown sets the flag, plays the dig sound and spawns one
 * splash per water plane, and OnDigUp destroys them.
 */
using UnityEngine;

public class DigHandler : MonoBehaviour
{
	/// <summary>
	/// Static, so all DigHandler instances share one dig state, and Awake in any instance resets
	/// it.
	/// </summary>
	private static bool isPlayerDig;
	private GameObject watereffect;
	private GameObject[] pool;
	private GameObject[] water_splash_effects;
	
	// Use this for initialization
	void Awake ()
	{
		isPlayerDig = false;
		watereffect = (GameObject)Resources.Load ("Effects/WaterSurfaceSplash");
		pool = GameObject.FindGameObjectsWithTag ("WaterPlaneMesh");
		// One slot per water plane found at Awake; planes that appear later get no splash.
		water_splash_effects = new GameObject[pool.Length];
	}
	
	public void OnDigDown ()
	{
		isPlayerDig = true;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.DIGSOUND);
		for (int i = 0; i < pool.Length; i++) {
			Vector3 pos = new Vector3 (pool [i].transform.position.x, pool [i].transform.position.y + 0.2f, pool [i].transform.position.z);
			water_splash_effects [i] = (GameObject)Instantiate (watereffect, pos, watereffect.transform.rotation);
		}
	}

	public void OnDigUp ()
	{
		if (isPlayerDig) {
			isPlayerDig = false;
			for (int i = 0; i < pool.Length; i++) {
				Destroy (water_splash_effects [i]);
			}
		}
	}

	public bool getDigStatus ()
	{
		return isPlayerDig;
	}

	public void setDigStatus (bool digStatus)
	{
		isPlayerDig = digStatus;
	}
}
