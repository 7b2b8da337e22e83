/*
 * Destroys its own game object one second after DestroyEffect is called.
 */
using UnityEngine;

public class DestroyPaticles : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	private void DestroyEffect(){
		
		Invoke ("desroy", 1.0f);
	}
	
	private void desroy(){
		
		Destroy (gameObject);
	}

}
