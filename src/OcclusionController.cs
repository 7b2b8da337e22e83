/*
 * At start, limits how far the main camera draws layers 8 to 12; other layers keep the far plane.
 */
using UnityEngine;

public class OcclusionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float[] distances = new float[32];
		distances [8] = 100;
		distances [9] = 900;
		distances [10] = 40;
		distances [11] = 69;
		distances [12] = 100;
		Camera.main.layerCullDistances = distances;

	}
}
