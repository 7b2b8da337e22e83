/*
 * When the object wakes, sets its skinned mesh material from the saved player ID: 0, 1 and 2 pick
 * materials 1 to 3. Any other ID keeps the current material.
 */
using UnityEngine;

public class PlayerTextureHandler : MonoBehaviour {

	public Material material1, material2, material3;

	// Use this for initialization
	void Awake () {
		SkinnedMeshRenderer tmpSkinnedMesh = gameObject.GetComponent<SkinnedMeshRenderer> ();
		if (UserPrefs.playerID == 0) {
			tmpSkinnedMesh.material = material1;
		}else if (UserPrefs.playerID == 1) {
			tmpSkinnedMesh.material = material2;
		} else if (UserPrefs.playerID == 2) {
			tmpSkinnedMesh.material = material3;
		}
	}
}
