using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the popup menu of a game state, and the dim background behind a popup.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	// The popup of each state; the prefab's root carries the tag of its name.
	static readonly Dictionary<GameManager.GameState, string> menus = new Dictionary<GameManager.GameState, string> {
		{ GameManager.GameState.STORE, "StoreMenu" },
		{ GameManager.GameState.EVOLVEMENU, "EvolveMenu" },
		{ GameManager.GameState.FAMILYMENU, "FamilyMenu" },
		{ GameManager.GameState.RATEUS, "RateUs" },
		{ GameManager.GameState.LEVELEXIT, "LevelExit" },
		{ GameManager.GameState.THANKYOU, "LevelThankyou" },
		{ GameManager.GameState.BUYMORESTEALTH, "BuyMoreStealth" },
		{ GameManager.GameState.REWARDMENU, "RewardMenu" }
	};

	private GameObject background;

	public void SwitchMenu (GameManager.GameState state)
	{
		string menu;
		// One copy at a time.
		if (menus.TryGetValue (state, out menu) && GameObject.FindWithTag (menu) == null) {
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

	// The background stays while a popup, or the LevelLike popup that RateUs opens, is open.
	bool IsPopupOpen ()
	{
		foreach (string menu in menus.Values) {
			if (GameObject.FindWithTag (menu) != null) {
				return true;
			}
		}
		return GameObject.FindWithTag ("LevelLike") != null;
	}
}
