using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Camera))]
public class ParticleCamera : MonoBehaviour {
	
	RenderTexture _renderTexture;
	// Use this for initialization
	void Awake () {
		// An orthographic size of half the screen height maps one world unit to one screen pixel.
		GetComponent<Camera>().orthographicSize = Screen.height/2;
		
		_renderTexture = new RenderTexture (Screen.width/2, Screen.height/2, 16);
		GetComponent<Camera>().targetTexture = _renderTexture;
		StartCoroutine (RenderParticles ());

		// Only the loop renders it; the object stays active, so the loop keeps running.
		GetComponent<Camera>().enabled = false;
	}
	
	System.Collections.IEnumerator RenderParticles(){
		while (true) {
			// The previously active target is restored so other rendering is unaffected.
			RenderTexture currentRT = RenderTexture.active;
			RenderTexture.active = GetComponent<Camera>().targetTexture;
			GetComponent<Camera>().Render();
			RenderTexture.active = currentRT;
			yield return new WaitForEndOfFrame();
		}
	}
}
