using UnityEngine;

/// <summary>
/// Opens the popup menu of a game state, and the dim background behind a popup.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	// Root tags of the popups; the background stays while one of them is open.
	static readonly string[] popups = {
		"StoreMenu", "EvolveMenu", "FamilyMenu", "RateUs", "LevelExit", "LevelThankyou",
		"BuyMoreStealth", "RewardMenu", "LevelLike"
	};

	private GameObject background;

	public void SwitchMenu (GameManager.GameState state)
	{
		string menu = null;
		switch (state) {
		case GameManager.GameState.STORE:
			menu = "StoreMenu";
			break;
		case GameManager.GameState.EVOLVEMENU:
			menu = "EvolveMenu";
			break;
		case GameManager.GameState.FAMILYMENU:
			menu = "FamilyMenu";
			break;
		case GameManager.GameState.RATEUS:
			menu = "RateUs";
			break;
		case GameManager.GameState.LEVELEXIT:
			menu = "LevelExit";
			break;
		case GameManager.GameState.THANKYOU:
			menu = "LevelThankyou";
			break;
		case GameManager.GameState.BUYMORESTEALTH:
			menu = "BuyMoreStealth";
			break;
		case GameManager.GameState.REWARDMENU:
			menu = "RewardMenu";
			break;
		}
		// The prefab's root carries the tag of its name; one copy at a time.
		if (menu != null && GameObject.FindWithTag (menu) == null) {
			Instantiate (Resources.Load ("uGUIMenus/" + menu));
		}
	}

	public void EnableBackground ()
	{
		if (background == null) {
			background = (GameObject)Instantiate (Resources.Load ("uGUIMenus/Background"));
		}
	}

	void LateUpdate ()
	{
		if (background != null && !IsPopupOpen ()) {
			Destroy (background);
		}
	}

	bool IsPopupOpen ()
	{
		for (int i = 0; i < popups.Length; i++) {
			if (GameObject.FindWithTag (popups [i]) != null) {
				return true;
			}
		}
		return false;
	}
}
