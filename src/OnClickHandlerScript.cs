using UnityEngine;

public class OnClickHandlerScript : MonoBehaviour {
	/// <summary>
	/// Built with new rather than AddComponent, so sml belongs to no GameObject; clicks are
	/// forwarded to it.
	/// </summary>
	private SubMenusListener sml = new SubMenusListener ();

	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {}

	public void OnClick(GameObject obj){
		sml.myOnClick (obj);
	}
}
