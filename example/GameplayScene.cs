using UnityEngine;
using UnityEngine.UI;

// The gameplay scene "env_t-rex_02", reduced to the objects the scripts look up by tag or name and the project's
// components on them; art is blank. The prefabs it uses are in GameplayPrefabs.
public static class GameplayScene
{
	public const string Name = "env_t-rex_02";

	public static void Register()
	{
		Engine.RegisterScene(Name, BuildScene);
		GameplayPrefabs.Register();
	}

	static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>();
	}

	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Trigger(GameObject go, float size)
	{
		Get<BoxCollider>(go).isTrigger = true;
		Get<BoxCollider>(go).size = new Vector3(size, 2f, size);
		return go;
	}

	static CanvasGroup Group(string name, string tag, GameObject parent)
	{
		return Build.Make(name, tag, parent, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
	}

	static Image Bar(string name, string tag, GameObject parent)
	{
		Image image = Build.Make(name, tag, parent, typeof(Image)).GetComponent<Image>();
		image.fillAmount = 1f;
		return image;
	}

	static Text Label(string name, string tag, GameObject parent)
	{
		return Build.Make(name, tag, parent, typeof(Text)).GetComponent<Text>();
	}

	// The sprite names QuestUIListener asks ReferenceScript for.
	static readonly string[] QuestSprites = { "bear", "buffalo", "deer", "elephant", "goat", "Rhino", "sabertooth", "sheep", "stag", "velociraptor", "wolf", "zebra" };

	static void BuildScene()
	{
		// First, so its Awake spawns the player before the other objects' Awake look for it (SupportShopController).
		GameObject cam = Build.Make("Main Camera", "MainCamera", null, typeof(Camera), typeof(SmoothFollow), typeof(OcclusionController));
		At(cam, 0f, 8f, -10f);
		Build.Make("ParticleCamera", null, null, typeof(Camera), typeof(ParticleCamera));

		ReferenceScript refs = Build.Make("Referrer", "Referrer", null, typeof(ReferenceScript), typeof(QuestsCode)).GetComponent<ReferenceScript>();
		refs.sprites = System.Array.ConvertAll(QuestSprites, n => new Sprite { name = n });
		GameObject dayNight = Build.Make("DayNightManager", "DayNightManager", null, typeof(DayNightController));
		Get<DayNightController>(dayNight).nightEffect = Build.Make("NightEffect", null, dayNight);
		GameObject hud = Hud();
		Manager(hud);
		Tutorial(hud);
		World(hud);
	}

	/// <summary>The HUD canvas (tag Hud): bars, reward labels, action panels, buttons, radar, quest panels, joystick.</summary>
	static GameObject Hud()
	{
		GameObject hud = Build.Make("HUD", "Hud", null, typeof(HideHud));
		Bar("HealthBar", "HealthBar", Group("HealthBarPanel", "HealthBarPanel", hud).gameObject);
		Bar("HungerBar", "HungerBar", hud);
		Bar("ExperienceBar", "ExperienceBar", hud).fillAmount = 0f;
		Label("ExperiencePercentage", "ExperiencePercentage", hud);
		Bar("ChargeBar", "ChargeBar", hud);
		Label("CoinsWon", "CoinsWon", Group("CoinsWonPanel", "CoinsWonPanel", hud).gameObject);
		Label("XPWon", "XPWon", Group("XPWonPanel", "XPWonPanel", hud).gameObject);
		Bar("EatProgressBar", "EatProgressBar", Group("EatButtonPanel", "EatButtonPanel", hud).gameObject);
		Group("DrinkButtonPanel", "DrinkButtonPanel", hud);
		Group("SleepButtonPanel", "SleepButtonPanel", hud);
		Build.Make("MateLock", null, Group("MateButtonPanel", null, hud).gameObject);
		Group("btn_Attack", null, hud);
		Group("btn_ChargeAttack", "ChargeAttack", hud);
		Group("btn_Stealth", null, hud);
		Group("btn_Run", null, hud);
		Group("btn_Pause", null, hud);
		Label("lbl_StealthCounter", "lbl_StealthCounter", hud);
		// The one offer panel the support shop ("buy") and the evolve area ("upgrade") share, with the options button that blinks.
		// Active at load, for SupportShopController.Awake's lookup; EvolveShopController.DestroyUpgradePanel hides it.
		OptionsButton(Group("UpgradeOrBuyPanel", "UpgradeOrBuyPanel", hud).gameObject);
		Build.Make("Joystick", "Joystick", hud, typeof(EasyMobileJoystick));
		Build.Make("JoystickArea", null, hud, typeof(JoyStickInsantiate));
		Build.Make("Thumb", "Thumb", hud);
		Build.Make("BloodyScreen", null, hud, typeof(GUITexture));

		RadarNew radar = Build.Make("Radar", "radar", hud, typeof(RadarNew)).GetComponent<RadarNew>();
		foreach (System.Reflection.FieldInfo f in typeof(RadarNew).GetFields())
			if (f.FieldType == typeof(Texture))
				f.SetValue(radar, new Texture2D(2, 2) { name = f.Name });
		radar.radarZoom = 1f;
		radar.radarMaxDistance = 100f;

		QuestPanels(hud);
		return hud;
	}

	/// <summary>
	/// The quest panel (tag QuestPanel, QuestUIListener) with its three target slots and labels, and the quest description panel
	/// (tag QuestDescription) it slides in and out, with the same slots, its OK button's scripts and the pending-menu queue.
	/// </summary>
	static void QuestPanels(GameObject hud)
	{
		GameObject panel = Build.Make("QuestPanel", "QuestPanel", hud, typeof(CanvasGroup), typeof(RectTransform), typeof(QuestUIListener), typeof(EffectsManager));
		QuestUIListener q = Get<QuestUIListener>(panel);
		GameObject detail = Build.Make("QuestDescription", "QuestDescription", hud, typeof(CanvasGroup), typeof(Animator), typeof(InstantiatePendingMenu), typeof(DestroyQuestDetailPanel));
		q.questDetail = detail;
		q.image_1 = Slot("image_1", panel); q.image_2 = Slot("image_2", panel); q.image_3 = Slot("image_3", panel);
		q.lbl_1 = Label("lbl_1", null, panel); q.lbl_2 = Label("lbl_2", null, panel); q.lbl_3 = Label("lbl_3", null, panel);
		q.lbl_reward = Label("lbl_reward", null, panel);
		q.panel_nextQuest = Build.Make("panel_nextQuest", null, panel);
		q.lbl_nextQuest = Label("lbl_nextQuest", null, panel);
		q.lbl_questNumber = Label("lbl_questNumber", null, panel);
		q.lbl_specialQuest = Label("lbl_specialQuest", null, panel);
		q.panel_specialQuest = Group("panel_specialQuest", null, panel);
		q.qdimage_1 = Slot("qdimage_1", detail); q.qdimage_2 = Slot("qdimage_2", detail); q.qdimage_3 = Slot("qdimage_3", detail);
		q.qdlbl_1 = Label("qdlbl_1", null, detail); q.qdlbl_2 = Label("qdlbl_2", null, detail); q.qdlbl_3 = Label("qdlbl_3", null, detail);
		q.qdlbl_reward = Label("qdlbl_reward", null, detail);
		q.qdpanel_nextQuest = Build.Make("qdpanel_nextQuest", null, detail);
		q.qdlbl_nextQuest = Label("qdlbl_nextQuest", null, detail);
		q.qdlbl_questNumber = Label("qdlbl_questNumber", null, detail);
		q.qdlbl_specialQuest = Label("qdlbl_specialQuest", null, detail);
		q.qdpanel_specialQuest = Group("qdpanel_specialQuest", null, detail);
		// The callout over the quest panel; its "Camera" child is shown by QuestPanelCalloutController.show.
		GameObject callout = Build.Make("QuestPanelCallout", null, hud, typeof(QuestPanelCalloutController));
		Build.Make("Camera", null, callout).SetActive(false);
	}

	static Image OptionsButton(GameObject panel)
	{
		Image button = Build.Make("btn_Options", null, panel, typeof(Image)).GetComponent<Image>();
		button.sprite = NormalButton;
		return button;
	}

	static readonly Sprite NormalButton = new Sprite { name = "btn-normal" }, PressedButton = new Sprite { name = "btn-pressed" };

	static Image Slot(string name, GameObject parent)
	{
		return Build.Make(name, null, parent, typeof(Image), typeof(CanvasGroup)).GetComponent<Image>();
	}

	/// <summary>The object named and tagged Manager with the game's managers; the respawn prefabs and the pause buttons wired.</summary>
	static void Manager(GameObject hud)
	{
		GameObject m = Build.Make("Manager", "Manager", null, typeof(ExperienceManager), typeof(EventHandler), typeof(QuestManager), typeof(HealthManager),
			typeof(AttributeManager), typeof(SpawnManager), typeof(StealthManager), typeof(AnimalUnlockManger), typeof(MateManager),
			typeof(DigHandler), typeof(DrinkHandler), typeof(PauseResume));
		SpawnManager spawn = Get<SpawnManager>(m);
		// id 0: a blank respawn record (a body eaten without its species recorded) comes back as a lion.
		spawn.lion = Prefab("Animals/Lion");
		spawn.bear = Prefab("Animals/Bear");
		spawn.zebra = Prefab("Animals/Zebra");
		spawn.velociraptor = Prefab("Animals/Velociraptor");
		spawn.buffalo = Prefab("Animals/Buffalo");
		spawn.fox = Prefab("Animals/Fox");
		spawn.deer = Prefab("Animals/Deer");
		spawn.wolf = Prefab("Animals/Wolf");
		spawn.hare = Prefab("Animals/Hare");
		spawn.rhino = Prefab("Animals/Rhino");
		spawn.elephant = Prefab("Animals/Elephant");
		spawn.stag = Prefab("Animals/Stag");
		spawn.sheep = Prefab("Animals/Sheep");
		spawn.goat = Prefab("Animals/Goat");
		spawn.attackBuffItem = Prefab("Items/AttackBuffItem");
		spawn.stealthItem = Prefab("Items/StealthModeItem");
		StealthManager stealth = Get<StealthManager>(m);
		stealth.stealthEffect = Prefab("Effects/StealthEffect");
		stealth.stealthEffectSupport = Prefab("Effects/StealthEffectAlternativeSupport");
		Get<MateManager>(m).lockIcon = hud.transform.FindChild("MateButtonPanel/MateLock").gameObject;
		WirePause(Get<PauseResume>(m), hud);
	}

	static GameObject Prefab(string path)
	{
		return (GameObject)Resources.Load(path);
	}

	static void WirePause(PauseResume pause, GameObject hud)
	{
		pause.stinkbombbtn = hud.transform.FindChild("btn_Stealth").gameObject;
		pause.runbtn = hud.transform.FindChild("btn_Run").gameObject;
		pause.attackbtn = hud.transform.FindChild("btn_Attack").gameObject;
		pause.pausebtn = hud.transform.FindChild("btn_Pause").gameObject;
		pause.Joystick = hud.transform.FindChild("Joystick").gameObject;
	}

	/// <summary>
	/// The tutorial (tag Tutorial): its steps JoyStick and Attack (the attack pop-up), the cancel button, and the challenge pop-up's
	/// buttons. TutorialController sits apart: it destroys its own object after level 0, while PlayerController.playerAttack needs the
	/// Tutorial object.
	/// </summary>
	static void Tutorial(GameObject hud)
	{
		GameObject tut = Build.Make("Tutorial", "Tutorial", hud, typeof(TutorialScript));
		Group("JoyStick", null, tut);
		Group("Attack", "AttackPopUp", tut).alpha = 0f; // shown at its step only (TutorialScript)
		Build.Make("btn_CancelTutorial", null, tut, typeof(CanvasGroup), typeof(CancelTutorial));
		GameObject challenge = Build.Make("ChallengePopup", null, tut, typeof(CanvasGroup));
		Text text = Label("lbl_Challenge", null, challenge);
		foreach (string b in new[] { "CloseBtn", "AcceptBtn", "RejectBtn" })
			Build.Make(b, null, challenge, typeof(TotorialListener)).GetComponent<TotorialListener>().challengeText = text;
		WirePause(Build.Make("TutorialController", null, null, typeof(TutorialController), typeof(PauseResume)).GetComponent<PauseResume>(), hud);
	}

	/// <summary>The world: animals, water, sleeping place, power-ups, cage, support shop and companions, evolve area, spawn points, weather.</summary>
	static void World(GameObject hud)
	{
		GameObject setup = Build.Make("AnimalSetup", "AnimalSetup");
		int i = 0;
		foreach (string n in GameplayPrefabs.Type1)
			Ring(GameplayPrefabs.Animal(n, 1, setup), i++);
		foreach (string n in GameplayPrefabs.Type2)
			Ring(GameplayPrefabs.Animal(n, 2, setup), i++);
		foreach (string n in GameplayPrefabs.Type3)
			Ring(GameplayPrefabs.Animal(n, 3, setup), i++);

		Trigger(At(Build.Make("Water", "WaterPlaneMesh", null, typeof(BoxCollider), typeof(DrinkTrigger)), 30f, 0f, -30f), 10f);
		Trigger(At(Build.Make("SleepingPlace", "SleepingPlace", null, typeof(BoxCollider), typeof(SleepController)), -30f, 0f, -30f), 4f);
		At(GameplayPrefabs.AttackBuffItem(null), 15f, 0.5f, 0f);
		At(GameplayPrefabs.StealthModeItem(null), -15f, 0.5f, 0f);
		At(GameplayPrefabs.AttackBuffItem(null), 15f, 0.5f, 20f);
		At(GameplayPrefabs.StealthModeItem(null), -15f, 0.5f, 20f);

		GameObject cage = Build.Make("Cage", "Cage", null, typeof(BoxCollider), typeof(CageController));
		Build.Make("door", null, cage, typeof(MeshRenderer));
		Build.Make("iron_cage", null, cage, typeof(MeshRenderer));
		foreach (string w in new[] { "OriginalWolf", "BigWolf", "RoboticWolf" })
			Build.Make(w, null, cage, typeof(Animator), typeof(CageTrappedAnimal));
		At(cage, 0f, 0f, -40f);

		SupportShopController shop = Trigger(At(Build.Make("SupportShop", "SupportShop", null, typeof(BoxCollider), typeof(SupportShopController)), 40f, 0f, -10f), 4f).GetComponent<SupportShopController>();
		shop.btn_options = hud.transform.Find("UpgradeOrBuyPanel/btn_Options").GetComponent<Image>();
		shop.btn_NormalState = NormalButton;
		shop.btn_PressedState = PressedButton;
		Companion("SupportPlayer1", -3f);
		Companion("SupportPlayer2", 3f);
		EvolveShopController evolve = Trigger(At(Build.Make("EvolveArea", null, null, typeof(BoxCollider), typeof(EvolveShopController)), -40f, 0f, -10f), 4f).GetComponent<EvolveShopController>();
		evolve.upgradeBuyPanel = hud.transform.Find("UpgradeOrBuyPanel").gameObject;
		evolve.btn_options = evolve.upgradeBuyPanel.transform.Find("btn_Options").GetComponent<Image>();
		evolve.btn_NormalState = NormalButton;
		evolve.btn_PressedState = PressedButton;

		At(Build.Make("Mate", "Mate"), 10f, 0f, 50f);
		At(Build.Make("BossSpawnPosition"), 0f, 0f, 60f);
		GameObject carrion = Build.Make("CarrionSpawnLocations");
		for (int c = 0; c < 3; c++)
			At(Build.Make("CarrionSpawn" + (c + 1), null, carrion), -50f + 5f * c, 0f, 30f);
		At(Build.Make("LightningPos", "LightningPos"), 0f, 30f, 20f);
		Build.Make("Thunder", null, null, typeof(ThunderRotation));
		At(Build.Make("Rain", null, null, typeof(ParticleSystem), typeof(RainPositionController)), 0f, 20f, 3f);
		// Tagged Eatable: the eat button plays the eat clip on it (PlayerController.playerEat); its pointer down/up reach getEaten 0/1.
		GameObject honey = Trigger(At(Build.Make("HoneyComb", "Eatable", null, typeof(BoxCollider), typeof(HoneyCombController)), -45f, 2f, 45f), 1f);
		Build.Make("BeeSwarm", null, honey, typeof(ParticleSystem), typeof(BeeSwarmEffect)).transform.localPosition = Vector3.zero;
	}

	// Animals stand on a ring 45 units around the player's start, out of reach at first.
	static void Ring(GameObject animal, int i)
	{
		float a = i * 2f * Mathf.PI / 14f;
		At(animal, 45f * Mathf.Sin(a), 0f, 45f * Mathf.Cos(a));
	}

	// A companion waits near the start until unlocked (its SupportController is off until then, kinematic body).
	static void Companion(string name, float x)
	{
		GameObject c = Build.Make(name, name, null, typeof(Animator), typeof(Rigidbody), typeof(BoxCollider), typeof(SupportController));
		Get<Rigidbody>(c).isKinematic = true;
		Get<SupportController>(c).enabled = false;
		At(c, x, 0f, -3f);
	}
}
