/*
 * Tracks in one static flag, shared by every instance, whether the player is drinking. Pressing
 * sets the flag and plays the water splash sound, and releasing clears it.
 */
using UnityEngine;

public class DrinkHandler : MonoBehaviour {

	static bool isPlayerDrink = false;

	private void Awake(){

		isPlayerDrink = false;
	}

	public void  OnDrinkDown (){

		isPlayerDrink = true;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.WATERSPLASHSOUND);
	}
	
	public void OnDrinkUp () {
		
		if (isPlayerDrink) {
			
			isPlayerDrink = false;
			
		}
	}
	
	
	public bool getDigStatus() {
		return isPlayerDrink;
	}
	
	public void setDigStatus(bool drinkStatus) {
		isPlayerDrink = drinkStatus;
	}
}
