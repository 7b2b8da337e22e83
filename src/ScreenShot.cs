/*
 * Pressing K saves a full-screen PNG named with a per-instance counter starting at 0 into a
 * Desktop folder under the data path.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour {
	
	private int count;

	void Update(){
		if(Input.GetKeyDown ("k")){
			StartCoroutine(ScreenshotEncode());
		}
	}

	IEnumerator ScreenshotEncode() {
		// Waiting for the end of the frame lets ReadPixels capture a fully rendered frame.
		yield return new WaitForEndOfFrame();
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		yield return 0;
		
		byte[] bytes = texture.EncodeToPNG();
		File.WriteAllBytes(Application.dataPath + "/Desktop/testscreen-"+count+".png", bytes);
		count++;
		
		DestroyObject(texture);
	}
}
