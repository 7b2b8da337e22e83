using UnityEngine;

public class ChargeAttackController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// This handler's body changes no state.
	/// </summary>
	public void onChargeAttack(){
		
	}
}
