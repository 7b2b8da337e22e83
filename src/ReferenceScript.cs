using UnityEngine;

/// <summary>
/// The UI sprites, looked up by name (on the object tagged "Referrer").
/// </summary>
public class ReferenceScript : MonoBehaviour
{
	public Sprite[] sprites = new Sprite[0];

	public Sprite GetSprite (string spriteName)
	{
		for (int i = 0; i < sprites.Length; i++) {
			if (sprites [i] != null && sprites [i].name == spriteName) {
				return sprites [i];
			}
		}
		return null;
	}
}
