using UnityEngine;

public class TargetDirection : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both objects are looked up by tag every frame. A missing tag throws.
		Vector3 tgtPosition = GameObject.FindWithTag ("Player").transform.position;
		
		Vector3 thisPosition = GameObject.FindWithTag ("eat").transform.position;
		
		Vector3 dir = thisPosition - tgtPosition;
		
		float mag = dir.magnitude;
		
		// A zero distance divides by zero and gives a NaN vector.
		Vector3 norm = dir / mag;
	
	}
}
