using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance is the live one: the one in the scene, else a new
/// GameObject named after T carrying T. It is kept across scene loads, so a copy that comes with a
/// scene loaded again removes itself.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				T[] found = FindObjectsOfType<T> ();
				if (found.Length > 0) {
					instance = found [0];
				} else {
					instance = new GameObject (typeof(T).Name).AddComponent<T> ();
				}
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}

	// Protected so the engine finds it on the derived managers.
	protected void Awake ()
	{
		if (instance == null) {
			instance = this as T;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			// The duplicate is switched off at once so it gets no Start before it is destroyed.
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}
}
