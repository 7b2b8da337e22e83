using UnityEngine;
using UnityEngine.UI;

// The gameplay prefabs (by their Resources paths), reduced to the objects and components the scripts read; art is blank.
public static class GameplayPrefabs
{
	// Species of the scene's prey and predators: name (as QuestsCode, RadarNew and AttributeManager read it) and controller type.
	public static readonly string[] Type1 = { "Velociraptor", "Sabertooth", "Bear", "Elephant", "Rhino" };
	public static readonly string[] Type2 = { "Wolf", "Buffalo", "Fox" };
	public static readonly string[] Type3 = { "Deer", "Stag", "Sheep", "Goat", "Zebra", "Hare" };

	public static void Register()
	{
		Engine.RegisterAsset("Player/TRex", Player);
		Engine.RegisterAsset("Boss/MightyBear", () => Animal("MightyBear", 1, null));
		Engine.RegisterAsset("Boss/MightyVelociraptor", () => Animal("MightyVelociraptor", 1, null));
		Engine.RegisterAsset("Carrion", Carrion);
		Engine.RegisterAsset("Single Joystick", () => Build.Make("Single Joystick", "Single Joystick", null, typeof(EasyMobileJoystick)));
		Engine.RegisterAsset("uGUIMenus/CongratulationsMenu", () => Build.Make("CongratulationsMenu"));
		Engine.RegisterAsset("uGUIMenus/LevelAnimalUnlock", LevelAnimalUnlock);
		Engine.RegisterAsset("uGUIMenus/LevelComplete", () => Build.Make("LevelComplete", "LevelComplete", null, typeof(CanvasGroup), typeof(LevelCompleteFade)));
		Engine.RegisterAsset("uGUIMenus/BuyMoreStealth", BuyMoreStealth);
		Engine.RegisterAsset("uGUIMenus/LevelExit", LevelExit);
		Engine.RegisterAsset("Effects/AttackBuffEffect", () => Build.Make("AttackBuffEffect", "AttackBuff", null, typeof(AttackBuffEffectController)));
		Engine.RegisterAsset("Effects/StealthEffect", () => Build.Make("StealthEffect", null, null, typeof(StealthEffectController)));
		Engine.RegisterAsset("Effects/StealthEffectAlternativeSupport", () => Build.Make("StealthEffectAlternativeSupport", null, null, typeof(StealthEffectController)));
		// Effects that remove themselves: splats after a while (SplatDestroy), the water splash rig once its particles end
		// (DestroyParticles), the stealth pickup puff 1 s after its clip's DestroyEffect event (DestroyPaticles).
		Engine.RegisterAsset("BloodSplat", () => Build.Make("BloodSplat", null, null, typeof(ParticleSystem), typeof(SplatDestroy)));
		Engine.RegisterAsset("Effects/AttackSpark", () => Build.Make("AttackSpark", null, null, typeof(ParticleSystem), typeof(SplatDestroy)));
		Engine.RegisterAsset("Effects/WaterSplashEffect", () => Build.Make("Splash", null, Build.Make("WaterSplashEffect"), typeof(ParticleSystem), typeof(DestroyParticles)).transform.parent.gameObject);
		Engine.RegisterAsset("Effects/StealthEffect3", () => Build.Make("StealthEffect3", null, null, typeof(DestroyPaticles)));
		Engine.RegisterAsset("EnvrionmentRelated/CagePiece", () => Build.Make("CagePiece", null, null, typeof(Rigidbody), typeof(CageDoorController)));
		// Prefabs the SpawnManager respawns (its public fields), and the power-up items.
		foreach (string n in Type1)
			RegisterAnimal(n, 1);
		foreach (string n in Type2)
			RegisterAnimal(n, 2);
		foreach (string n in Type3)
			RegisterAnimal(n, 3);
		RegisterAnimal("Lion", 3); // respawned only (SpawnManager.lion), not placed in the scene
		Engine.RegisterAsset("Items/AttackBuffItem", () => AttackBuffItem(null));
		Engine.RegisterAsset("Items/StealthModeItem", () => StealthModeItem(null));
	}

	static void RegisterAnimal(string name, int type)
	{
		Engine.RegisterAsset("Animals/" + name, () => Animal(name, type, null));
	}

	static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>();
	}

	/// <summary>
	/// An animal of Type1/2/3: tag, controller, Animator, Rigidbody, trigger SphereCollider and body BoxCollider (PlayerController.eatAnimal
	/// touches both), a "Canvas" child with the "HealthBar" Slider (HealthManager), and a "HighlightCircle" (PlayerController.GrabAnimal).
	/// </summary>
	public static GameObject Animal(string name, int type, GameObject parent)
	{
		System.Type controller = type == 1 ? typeof(Type1NPCAnimalController) : type == 2 ? typeof(Type2NPCAnimalController) : typeof(Type3NPCAnimalController);
		GameObject a = Build.Make(name, "Type" + type + "Animal", parent, typeof(Animator), typeof(Rigidbody), typeof(SphereCollider), typeof(BoxCollider), controller);
		Get<SphereCollider>(a).isTrigger = true;
		Get<SphereCollider>(a).radius = 2f;
		Get<BoxCollider>(a).size = new Vector3(1f, 1.5f, 2f);
		GameObject canvas = Build.Make("Canvas", null, a);
		Slider bar = Build.Make("HealthBar", null, canvas, typeof(Slider), typeof(CanvasGroup)).GetComponent<Slider>();
		bar.value = 1f;
		Build.Make("HighlightCircle", null, a, typeof(MeshRenderer), typeof(HighlightCircleController));
		return a;
	}

	static GameObject Carrion()
	{
		GameObject c = Build.Make("Carrion", "DeadAnimal", null, typeof(Rigidbody), typeof(SphereCollider), typeof(BoxCollider), typeof(CarrionController));
		Get<SphereCollider>(c).isTrigger = true;
		Get<SphereCollider>(c).radius = 2f;
		return c;
	}

	/// <summary>
	/// The player: tag Player, its controllers on the root (the Animator's object, where the clips' events land), and the children the
	/// scripts find: EmptyBody (camera target), ChargeAttack/DustEffectFront/DustEffectBack particles, the JawBone, the claw collider,
	/// the companions' SupportPosition1/2, the SwollowEffect emitter and the skinned body.
	/// </summary>
	static GameObject Player()
	{
		GameObject p = Build.Make("TRex", "Player", null, typeof(Animator), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource),
			typeof(PlayerAnimationController), typeof(PlayerController), typeof(CameraEffectController),
			typeof(TimeEffectController), typeof(ScreenShot));
		Get<BoxCollider>(p).size = new Vector3(1f, 2f, 3f);
		Build.Make("EmptyBody", null, p).transform.localPosition = new Vector3(0f, 1f, 0f);
		Build.Make("ChargeAttack", null, p, typeof(ParticleSystem));
		Build.Make("DustEffectFront", null, p, typeof(ParticleSystem)).transform.localPosition = new Vector3(0f, 0f, 1f);
		Build.Make("DustEffectBack", null, p, typeof(ParticleSystem)).transform.localPosition = new Vector3(0f, 0f, -1f);
		Build.Make("JawBone", "JawBone", p).transform.localPosition = new Vector3(0f, 1.5f, 1.5f);
		// The claw's collider and its controller together: the stand-in sends trigger messages to the collider's own object.
		// The clip events enableCollider/disableCollider go to this object.
		GameObject claw = Build.Make("Claw", null, p, typeof(BoxCollider), typeof(ClawAttackController));
		claw.transform.localPosition = new Vector3(0f, 0.5f, 2f);
		Get<BoxCollider>(claw).size = new Vector3(1.5f, 1.5f, 1.5f);
		Get<ClawAttackController>(claw).claw = claw;
		// The cage attack collider (AttackController: armed by an attack, it hits the cage it touches), a trigger in front of the jaws.
		GameObject cageAttack = Build.Make("CageAttack", null, p, typeof(BoxCollider), typeof(AttackController));
		cageAttack.transform.localPosition = new Vector3(0f, 0.5f, 2f);
		Get<BoxCollider>(cageAttack).isTrigger = true;
		Get<BoxCollider>(cageAttack).size = new Vector3(1.5f, 1.5f, 1.5f);
		Build.Make("SupportPosition1", "SupportPosition", p).transform.localPosition = new Vector3(-2f, 0f, -2f);
		Build.Make("SupportPosition2", "SupportPosition", p).transform.localPosition = new Vector3(2f, 0f, -2f);
		Build.Make("SwallowEffect", "SwollowEffect", p, typeof(EllipsoidParticleEmitter));
		// The compass arrow goes with the player: ArrowController turns it from its own position towards the quest target.
		Build.Make("CompassArrow", "CompassArrow", p, typeof(ArrowController));
		PlayerTextureHandler skin = Build.Make("Body", null, p, typeof(SkinnedMeshRenderer), typeof(PlayerTextureHandler)).GetComponent<PlayerTextureHandler>();
		skin.material1 = new Material { name = "Skin1" };
		skin.material2 = new Material { name = "Skin2" };
		skin.material3 = new Material { name = "Skin3" };
		return p;
	}

	public static GameObject AttackBuffItem(GameObject parent)
	{
		GameObject item = Build.Make("AttackBuffItem", "AttackBuffItem", parent, typeof(BoxCollider), typeof(AttackBuffItemController));
		// Turned so that its local -X points up: AttackBuffItemController bobs it along local X between world heights.
		item.transform.rotation = Quaternion.Euler(0f, 0f, 270f);
		Get<BoxCollider>(item).isTrigger = true;
		Build.Make("Flame", null, item, typeof(ParticleSystem));
		Switch(item, typeof(AttackBuffSwitchController));
		return item;
	}

	public static GameObject StealthModeItem(GameObject parent)
	{
		GameObject item = Build.Make("StealthModeItem", "StealthModeItem", parent, typeof(BoxCollider), typeof(StealthItemController));
		Get<BoxCollider>(item).isTrigger = true;
		Build.Make("Smoke", null, item, typeof(ParticleSystem));
		Switch(item, typeof(StealthSwitchController));
		return item;
	}

	// The wider trigger that makes an item bob while the player is near.
	static void Switch(GameObject item, System.Type controller)
	{
		GameObject s = Build.Make("Switch", null, item, typeof(SphereCollider), controller);
		Get<SphereCollider>(s).isTrigger = true;
		Get<SphereCollider>(s).radius = 6f;
	}

	static Text Label(string name, string tag, GameObject parent)
	{
		return Build.Make(name, tag, parent, typeof(Text)).GetComponent<Text>();
	}

	static GameObject LevelAnimalUnlock()
	{
		GameObject menu = Build.Make("LevelAnimalUnlock", "LevelAnimalUnlock", null, typeof(CanvasGroup));
		Text desc = Label("lbl_Desc", "lbl_LevelAnimalUnlock", menu);
		Build.Make("btn_Ok", null, menu, typeof(LevelAnimalUnlockScript)).GetComponent<LevelAnimalUnlockScript>().lbl_Desc = desc.gameObject;
		return menu;
	}

	static GameObject BuyMoreStealth()
	{
		GameObject menu = Build.Make("BuyMoreStealth", "BuyMoreStealth", null, typeof(CanvasGroup));
		Label("lbl_StealthCounter", "lbl_StealthCounter", menu);
		Label("lbl_StealthPrice", "lbl_StealthPrice", menu);
		foreach (string b in new[] { "btn_Buy", "btn_Ad", "btn_Cancel" })
			Build.Make(b, null, menu, typeof(StealthMenuListener));
		return menu;
	}

	static GameObject LevelExit()
	{
		GameObject menu = Build.Make("LevelExit", "LevelExit", null, typeof(CanvasGroup));
		foreach (string b in new[] { "btnCancel", "btn_Resume", "btn_Restart", "btn_Home" })
			Build.Make(b, null, menu, typeof(LevelExitListener));
		return menu;
	}
}
