/*
 * Builds the menu scene and its popup prefabs as GameObject trees in code, and hands each builder
 * to Engine under a scene name or a "uGUIMenus/" path, the same paths MenuManager and
 * SubMenuManager pass to Resources.Load. Each builder makes a root object and hangs named or
 * tagged children on it through Build.Make, with the listener component on each button. Scene
 * makes the persistent managers only when no GameManager exists yet, then the camera, sprite
 * holder, selection stage and hidden loading screen. The static arrays are shared read-only by the
 * builders.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Unity's part for the menus: the scene "MenuScene" and the menu prefabs under uGUIMenus/, each reduced to
// the objects the scripts look up by tag or name and the components that sit on them. Art is blank.
public static class MenuScene
{
	/// <summary>
	/// The two components every button gets from Buttons.
	/// </summary>
	static readonly Type[] button = { typeof(Image), typeof(Button) };
	/// <summary>
	/// Exact, case-sensitive names, since ReferenceScript.GetSprite returns the first sprite whose
	/// name equals the asked string and null otherwise.
	/// </summary>
	static readonly string[] spriteNames = {
		"bar-fill", "bar-filled", "disable", "bear", "buffalo", "deer", "elephant", "goat", "Rhino", "sabertooth",
		"sheep", "stag", "velociraptor", "wolf", "zebra"
	};

	/// <summary>
	/// Eleven prefab paths plus the scene; popup roots are named and tagged alike so
	/// SubMenuManager.SwitchMenu can find an open copy by tag and skip a second one.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MenuScene", Scene);
		Engine.RegisterAsset("uGUIMenus/MainMenu", MainMenu);
		Engine.RegisterAsset("uGUIMenus/PlayerSelectionMenu", PlayerSelectionMenu);
		Engine.RegisterAsset("uGUIMenus/StoreMenu", StoreMenu);
		Engine.RegisterAsset("uGUIMenus/EvolveMenu", EvolveMenu);
		Engine.RegisterAsset("uGUIMenus/FamilyMenu", FamilyMenu);
		Engine.RegisterAsset("uGUIMenus/RateUs", RateUs);
		Engine.RegisterAsset("uGUIMenus/LevelLike", LevelLike);
		Engine.RegisterAsset("uGUIMenus/LevelThankyou", LevelThankyou);
		Engine.RegisterAsset("uGUIMenus/RewardMenu", RewardMenu);
		Engine.RegisterAsset("uGUIMenus/LockedPlayerMessage", LockedPlayerMessage);
		// The dim backdrop SubMenuManager.EnableBackground instantiates; it has no tag.
		Engine.RegisterAsset("uGUIMenus/Background", () => Build.Make("Background", null, null, typeof(Image)));
	}

	/// <summary>
	/// Passes null in the slot where Label passes its tag, so these objects stay untagged.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		return Build.Make(name, null, parent, components);
	}

	/// <summary>
	/// Uses the same string as name and tag, so scripts can find the label either way.
	/// </summary>
	static GameObject Label(string tag, GameObject parent)
	{
		return Build.Make(tag, tag, parent, typeof(Text));
	}

	// Buttons named as the listeners compare, each carrying the listener.
	static void Buttons(GameObject parent, Type listener, params string[] names)
	{
		foreach (string name in names)
			Make(name, parent, button).AddComponent(listener);
	}

	/// <summary>
	/// Ten Image children numbered from 1, e.g. "Attackbar_1" through "Attackbar_10", matching the
	/// 1 to 10 bars the values in Constants describe.
	/// </summary>
	static GameObject Bars(string panel, string prefix, GameObject parent)
	{
		GameObject p = Make(panel, parent);
		for (int i = 1; i <= 10; i++)
			Make(prefix + i, p, typeof(Image));
		return p;
	}

	static void Scene()
	{
		// The game's manager singletons; kept across scene loads, so only made on the first load.
		if (UnityEngine.Object.FindObjectOfType<GameManager>() == null)
		{
			Make("GameManager", null, typeof(GameManager));
			// One blank clip per sound state, named after it, and prey sounds by id.
			SoundManager sound = Make("SoundManager", null, typeof(AudioSource)).AddComponent<SoundManager>();
			// Enum.GetNames lists names in order of their values, so as long as SoundState runs 0,
			// 1, 2 …, clip i carries the name of the state SoundManager plays with
			// sounds[(int)state].
			sound.sounds = Array.ConvertAll(Enum.GetNames(typeof(GameManager.SoundState)), n => new AudioClip { name = n });
			// PlayClip ignores ids outside 0 to 34.
			sound.preySounds = new AudioClip[35];
			for (int i = 0; i < sound.preySounds.Length; i++)
				sound.preySounds[i] = new AudioClip { name = "PreySound" + i };
			Make("MenuManager", null, typeof(MenuManager));
			Make("SubMenuManager", null, typeof(SubMenuManager));
			Make("AdsManager", null, typeof(AdsManager));
			Make("GAManager", null, typeof(GAManager));
		}

		// Tagged MainCamera so Camera.main finds it; LionSelectionCamera stores its pose in Start,
		// which runs after the position below is set, so MoveBack returns here.
		GameObject cam = Build.Make("Main Camera", "MainCamera", null, typeof(Camera), typeof(LionSelectionCamera));
		cam.transform.position = new Vector3(0f, 1f, -10f);

		// The UI sprites the listeners ask for by name, blank.
		ReferenceScript referrer = Build.Make("Referrer", "Referrer", null, typeof(QuestsCode)).AddComponent<ReferenceScript>();
		// Tiger names are appended so their sprites resolve by name as well.
		referrer.sprites = Array.ConvertAll(spriteNames.Concat(Constants.wolfName).ToArray(), n => new Sprite { name = n });

		// The three tigers on the selection stage, clicked through a raycast from the main camera.
		PlayerSelectionScript selection = Make("PlayerSelection", null).AddComponent<PlayerSelectionScript>();
		selection.WolfPositions = new GameObject[3];
		selection.RespawnPositions = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Tigers stand at x = -4, 0 and 4 for i = 0, 1, 2; each respawn point is 5 units
			// further along z.
			Vector3 at = new Vector3(4f * (i - 1), 0f, 0f);
			selection.WolfPositions[i] = Make("WolfPosition_" + (i + 1), null);
			selection.WolfPositions[i].transform.position = at;
			selection.RespawnPositions[i] = Make("RespawnPosition_" + (i + 1), null);
			selection.RespawnPositions[i].transform.position = at + new Vector3(0f, 0f, 5f);
			// The 2-unit BoxCollider gives the raycast something to hit; the tag is "Player".
			GameObject tiger = Build.Make("Tiger_" + (i + 1), "Player", null, typeof(Animator), typeof(MainWolf));
			tiger.transform.position = at;
			tiger.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
			Make("HighlightCircle", tiger, typeof(MeshRenderer));
		}
		selection.camViewPos = Make("CamViewPos", null);
		selection.camPos = Make("CamPos", null);
		selection.playerSelectionLight = Make("PlayerSelectionLight", null, typeof(Light));

		// The loading screen with its ad label and random tip, shown by "open LoadingMenu".
		GameObject loading = Make("LoadingMenu", Make("Canvas", null), typeof(Image));
		LoadingMenuAdLabel ad = loading.AddComponent<LoadingMenuAdLabel>();
		ad.labelBG = Make("LabelBG", loading, typeof(Image));
		ad.AdText = Make("lbl_Ad", ad.labelBG, typeof(Text)).GetComponent<Text>();
		loading.AddComponent<TipLoader>().lbl_Tip = Make("lbl_Tip", loading, typeof(Text)).GetComponent<Text>();
		// Starts hidden until opened.
		loading.SetActive(false);
	}

	static GameObject MainMenu()
	{
		GameObject root = Build.Make("MainMenu", "MainMenu");
		// One OnClickHandlerScript per button, which tells buttons apart by object name.
		Buttons(root, typeof(OnClickHandlerScript), "btn_Play", "btn_Store", "btn_Evolve", "btn_Family", "btn_Restore", "btn_Pack", "btn_MoreGames", "btn_Settings", "btn_Facebook");
		Buttons(root, typeof(Prime31.SocialManagerListener), "btn_Twitter");
		Make("lbl_Coins", root, typeof(Text), typeof(UpdateCoins));
		// The tweet dialogue: hidden until its button shows it ("open TwitterDialogue").
		GameObject dialogue = Make("TwitterDialogue", root);
		// twitterDialogue is set so hideTwitterDialogue hides the whole dialogue, not only the
		// field.
		Build.Make("TweetField", "TweetField", dialogue).AddComponent<SocialManagerLocalize>().twitterDialogue = dialogue;
		Buttons(dialogue, typeof(Prime31.SocialManagerListener), "btnPostTweet", "btnCancelTweet");
		// Deactivated after its children are made, so they exist but stay unseen until shown.
		dialogue.SetActive(false);
		return root;
	}

	static GameObject PlayerSelectionMenu()
	{
		// The listener sits on the root as well as on each button below.
		GameObject root = Build.Make("PlayerSelectionMenu", "PlayerSelectionMenu", null, typeof(PlayerSelectionListener));
		Buttons(root, typeof(PlayerSelectionListener), "btn_Play", "btn_Back", "btn_Store", "btn_Unlock");
		// Transform.Find looks up the direct child made by the previous line by name.
		root.transform.Find("btn_Unlock").gameObject.AddComponent<CanvasGroup>();
		Label("lbl_CoinsSelectionMenu", root);
		Label("lbl_WolfPrice", root);
		Label("lbl_WolfDescription", root);
		Build.Make("WolfName", "WolfName", root, typeof(Image));
		Build.Make("lock_SelectionMenu", "lock_SelectionMenu", root, typeof(Image), typeof(CanvasGroup));
		Build.Make("coinssprite", "coinssprite", root, typeof(Image));
		Bars("AttackBarPanel", "WolfAttackbar_", root);
		Bars("HealthBarPanel", "WolfHealthbar_", root);
		return root;
	}

	static GameObject StoreMenu()
	{
		GameObject root = Build.Make("StoreMenu", "StoreMenu");
		Label("lbl_CoinsStoreMenu", root);
		Buttons(root, typeof(StoreMenuListener), "btn_Package1", "btn_Package2", "btn_Package3", "btn_Package4", "btn_Package5", "btn_Back");
		// The "removAds" button is a child of the tagged sprite, with the spelling kept as the
		// listener compares.
		Buttons(Build.Make("sprite_PurchaseAddRemove", "sprite_PurchaseAddRemove", root, typeof(Image)), typeof(StoreMenuListener), "removAds");
		return root;
	}

	static GameObject EvolveMenu()
	{
		GameObject root = Build.Make("EvolveMenu", "EvolveMenu");
		Label("lbl_CoinsEvolveMenu", root);
		Label("lbl_AttackPrice", root);
		Label("lbl_EnergyPrice", root);
		Label("lbl_HealthPrice", root);
		Bars("AttackBarPanel", "Attackbar_", root);
		Bars("EnergyBarPanel", "Energybar_", root);
		Bars("HealthBarPanel", "Healthbar_", root);
		Buttons(root, typeof(EvolveMenuListener), "btn_Back", "btn_Store", "btn_AttackPurchase", "btn_EnergyPurchase", "btn_HealthPurchase");
		return root;
	}

	static GameObject FamilyMenu()
	{
		GameObject root = Build.Make("FamilyMenu", "FamilyMenu", null, typeof(FamilyMenuListener));
		Label("lbl_CoinsFamilyMenu", root);
		Label("lbl_Member2Price", root);
		Label("lbl_Member2UnlockDescription", root);
		Bars("Member1BarPanel", "Member1Bar_", root);
		Bars("Member2BarPanel", "Member2Bar_", root);
		Buttons(root, typeof(FamilyMenuListener), "btn_Back", "btn_Store", "btn_Member1Purchase", "btn_Member2Purchase");
		return root;
	}

	/// <summary>
	/// Five children Image1 to Image5, each with the given components and active only when on is
	/// true; a null tag leaves the panel untagged.
	/// </summary>
	static GameObject Stars(string name, GameObject parent, string tag = null, bool on = true, params Type[] components)
	{
		GameObject panel = Build.Make(name, tag, parent);
		for (int i = 1; i <= 5; i++)
			Make("Image" + i, panel, components).SetActive(on);
		return panel;
	}

	// The rate prompt: Yes/No (LevelGameLikeListener) and the star palette star1..star5 (RateUsContoller reads the last character).
	static GameObject RateUs()
	{
		GameObject root = Build.Make("RateUs", "RateUs");
		Buttons(root, typeof(LevelGameLikeListener), "btn_Yes", "btn_No");
		// Filled stars start inactive and empty ones active.
		Stars("FilledStars", root, null, false, typeof(Image));
		Stars("EmptyStars", root, null, true, typeof(Image));
		Buttons(root, typeof(RateUsContoller), "star1", "star2", "star3", "star4", "star5");
		return root;
	}

	static GameObject LevelLike()
	{
		GameObject root = Build.Make("LevelLike", "LevelLike");
		// Here the panel is tagged so it can be found, and its stars are Toggles rather than
		// Images.
		Stars("StarsPanel", root, "StarsPanel", true, typeof(Toggle));
		Buttons(root, typeof(LevelRateUsListener), "btn_Never", "btn_Later", "btn_Star1", "btn_Star2", "btn_Star3", "btn_Star4", "btn_Star5");
		return root;
	}

	static GameObject LevelThankyou()
	{
		GameObject root = Build.Make("LevelThankyou", "LevelThankyou");
		Text reward = Make("lbl_CoinsReward", root, typeof(Text)).GetComponent<Text>();
		Buttons(root, typeof(LevelThankyouListener), "btn_Close");
		// btn_Close is the only object with the listener, so GetComponentInChildren reaches it and
		// hands it the reward label.
		root.GetComponentInChildren<LevelThankyouListener>().CoinsReward = reward;
		return root;
	}

	static GameObject RewardMenu()
	{
		GameObject root = Build.Make("RewardMenu", "RewardMenu");
		Buttons(root, typeof(LevelRewardMenu), "btnOk");
		return root;
	}

	static GameObject LockedPlayerMessage()
	{
		GameObject root = Build.Make("LockedPlayerMessage", "LockedPlayerMessage", null, typeof(Image));
		Make("lbl_Message", root, typeof(Text)).GetComponent<Text>().text = "Unlock this tiger first.";
		return root;
	}
}
