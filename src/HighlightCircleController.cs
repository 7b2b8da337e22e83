using UnityEngine;

public class HighlightCircleController : MonoBehaviour
{
	private GameObject player;
	private MeshRenderer meshRenderer;
	private float detectionRange;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		meshRenderer = GetComponent<MeshRenderer> ();
		meshRenderer.enabled = false;
		detectionRange = 10f;
	}

	// Update is called once per frame
	void Update ()
	{
		// Looks the player up again once it is gone, before its position is read.
		if (player == null) {
			player = GameObject.FindWithTag ("Player");
		}
		// Shows the circle only while the player is within 10 units. It toggles only on change.
		if (Vector3.Distance (transform.position, player.transform.position) < detectionRange) {
			if (!meshRenderer.enabled) {
				meshRenderer.enabled = true;
			}
		} else {
			if (meshRenderer.enabled) {
				meshRenderer.enabled = false;
			}
		}
	}
}
