/*
 * Fades a canvas group in from a low alpha. Two seconds after it is fully opaque, it destroys the
 * object tagged LevelComplete.
 */
using UnityEngine;

public class LevelCompleteFade : MonoBehaviour
{
		private bool isVisible;
	// Use this for initialization
	void Start()
	{
			gameObject.GetComponent<CanvasGroup>().alpha = 0.078f;
			isVisible = false;
	}
	
	// Update is called once per frame
	void Update()
	{
			// Alpha grows by 2.5 times itself per second, so starting at 0.078 it reaches 1 in
			// about one second: ln(1/0.078)/2.5 ≈ 1.02.
			if(gameObject.GetComponent<CanvasGroup>().alpha < 1.0f)
				gameObject.GetComponent<CanvasGroup>().alpha += gameObject.GetComponent<CanvasGroup>().alpha * Time.deltaTime * 2.5f;
			else
			if(!isVisible)
			{
					isVisible = true;
					Invoke("DestroyObject",2.0f);
			}
	}
	
	void DestroyObject()
	{
			Destroy(GameObject.FindWithTag("LevelComplete"));
	}
}
