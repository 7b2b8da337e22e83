using UnityEngine;

public class HideHud : MonoBehaviour {

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		/// <summary>
		/// Throws if no active object tagged "Hud" exists, as FindWithTag then returns null.
		/// </summary>
		void hidehud(){
		GameObject.FindWithTag ("Hud").gameObject.SetActive (false);
				}

}
