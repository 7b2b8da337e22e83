using UnityEngine;

/// <summary>
/// The full-screen menus of the menu scene: the main menu and the player selection, walked in
/// the order main menu, player selection, gameplay scene.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	private GameObject currentMenu;

	void Update ()
	{
		GameManager.GameState state = SingeltonBase<GameManager>.Instance.GetCurrentGameState ();
		if (state == GameManager.GameState.INTRO) {
			// The first frame after launch opens the main menu.
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.MAINMENU);
			StartMenu ();
		} else if (currentMenu == null && (state == GameManager.GameState.MAINMENU || state == GameManager.GameState.PLAYERSELECTIONMENU)) {
			// Back in the menu scene (its menus went with the scene that was left).
			StartMenu ();
		}
	}

	/// <summary>
	/// Shows the full-screen menu of the current state in place of the previous one. States
	/// without one (the popups) leave it as it is.
	/// </summary>
	public void StartMenu ()
	{
		string menu;
		GameManager.GameState state = SingeltonBase<GameManager>.Instance.GetCurrentGameState ();
		if (state == GameManager.GameState.MAINMENU) {
			menu = "MainMenu";
		} else if (state == GameManager.GameState.PLAYERSELECTIONMENU) {
			menu = "PlayerSelectionMenu";
		} else {
			return;
		}
		if (currentMenu != null) {
			Destroy (currentMenu);
		}
		currentMenu = (GameObject)Instantiate (Resources.Load ("uGUIMenus/" + menu));
	}

	public void SwitchNextMenu ()
	{
		GameManager.GameState state = SingeltonBase<GameManager>.Instance.GetCurrentGameState ();
		if (state == GameManager.GameState.MAINMENU) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.PLAYERSELECTIONMENU);
			StartMenu ();
		} else if (state == GameManager.GameState.PLAYERSELECTIONMENU) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.GAMEPLAY);
			Application.LoadLevel ("env_t-rex_02");
		}
	}

	public void SwitchPreviousMenu ()
	{
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.PLAYERSELECTIONMENU) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.GameState.MAINMENU);
			StartMenu ();
		}
	}

	/// <summary>
	/// A paid purchase changed the coins: the open menus show the new total.
	/// </summary>
	public void PurchaseProductResult (string package, bool result)
	{
		foreach (StoreMenuListener store in FindObjectsOfType<StoreMenuListener> ()) {
			store.UpdateCoins ();
		}
		foreach (EvolveMenuListener evolve in FindObjectsOfType<EvolveMenuListener> ()) {
			evolve.UpdateCoins ();
		}
		foreach (FamilyMenuListener family in FindObjectsOfType<FamilyMenuListener> ()) {
			family.UpdateCoins ();
		}
		foreach (PlayerSelectionListener selection in FindObjectsOfType<PlayerSelectionListener> ()) {
			selection.SendMessage ("UpdateCoins");
		}
	}
}
