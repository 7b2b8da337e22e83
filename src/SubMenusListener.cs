using UnityEngine;

/// <summary>
/// Main menu clicks, handed over by OnClickHandlerScript; the button's name decides the action.
/// </summary>
public class SubMenusListener
{
	public void myOnClick (GameObject button)
	{
		GameManager gameManager = SingeltonBase<GameManager>.Instance;
		if (button.name.Equals ("btn_Play")) {
			gameManager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu ();
		} else if (button.name.Equals ("btn_Store")) {
			OpenMenu (GameManager.GameState.STORE);
		} else if (button.name.Equals ("btn_Evolve")) {
			OpenMenu (GameManager.GameState.EVOLVEMENU);
		} else if (button.name.Equals ("btn_Family")) {
			OpenMenu (GameManager.GameState.FAMILYMENU);
		} else if (button.name.Equals ("btn_Restore")) {
			gameManager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			gameManager.Restore ();
		} else if (button.name.Equals ("btn_Pack")) {
			gameManager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			gameManager.PurchasePackage ("com.brilaro.trex.dinosaur.king.unlockfamily");
		} else if (button.name.Equals ("btn_MoreGames")) {
			gameManager.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			Application.OpenURL ("market://search?q=more+games");
		}
	}

	/// <summary>
	/// The popup takes the main menu's place; its Back brings the main menu again.
	/// </summary>
	void OpenMenu (GameManager.GameState state)
	{
		GameObject mainMenu = GameObject.FindWithTag ("MainMenu");
		if (mainMenu != null) {
			Object.Destroy (mainMenu);
		}
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, state);
	}
}
