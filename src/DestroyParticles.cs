/*
 * Once its particle system is no longer alive, destroys the parent object if there is one, and
 * otherwise itself.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
	private void LateUpdate ()
	{
		if (!GetComponent<ParticleSystem> ().IsAlive ()) {
			if (transform.parent != null) {
				Destroy (transform.parent.gameObject);
			} else {
				Destroy (gameObject);
			}
		}
	}
}
