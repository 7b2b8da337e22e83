using UnityEngine;

public class SplatDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Instantiated names such as "BloodSplat(Clone)" still match. Blood splats last 0.6 s and
		// all other effects last 1 s.
		if (gameObject.name.Contains ("BloodSplat")) {
			Destroy (gameObject, 0.6f);
		} else {
			Destroy(gameObject, 1.0f);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
