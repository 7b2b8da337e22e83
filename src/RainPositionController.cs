using UnityEngine;

public class RainPositionController : MonoBehaviour {
	private GameObject player;
	private Vector3 rain_position;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		// The rain keeps its own height and sits 3 units ahead on z. Example: a player at (10, 0,
		// 5) puts the rain at (10, y, 8).
		transform.position = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z + 3.0f);
	}
}
