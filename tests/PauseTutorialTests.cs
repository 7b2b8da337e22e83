using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

// The pause and its exit dialog, the tutorial and the challenge popup, the screenshot, effects and small parts.
public class PauseTutorialTests
{
	static string Run(params string[] commands)
	{
		return Play.Run(commands);
	}

	static string Show(string name)
	{
		return Play.Run("show " + name);
	}

	static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	// A first launch into the gameplay scene; at level 0 the tutorial pauses after 0.5 s and its step panel resumes the game.
	// Attacks start 0.8 s into the scene.
	static void Gameplay()
	{
		Play.NewGame();
		Play.EnterGameplay();
		Run("send TutorialController resumeGame", "wait 0.5");
	}

	// A saved game at level 1 (no tutorial pause) into the gameplay scene.
	static void SavedGameplay()
	{
		Play.NewGame();
		PreviewLabs.PlayerPrefs.SetBool("gameStarted", true);
		PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", 1);
		PreviewLabs.PlayerPrefs.SetFloat("expNeeded", 32);
		PreviewLabs.PlayerPrefs.Flush();
		Play.Restart();
		Play.EnterGameplay();
	}

	// The player stands 2 units behind the animal, facing it (the claw is 2 units in front of the jaws).
	static void Near(string animal)
	{
		Vector3 a = Position(animal);
		Run(FormattableString.Invariant($"move TRex(Clone) {a.x} 0 {a.z - 2f}"));
	}

	static void Attack()
	{
		Run("send Manager OnAttackDown", "send Claw enableCollider", "wait 0.2", "send Manager OnAttackUp", "wait 0.7");
	}

	static string Radar()
	{
		GUIDrawCall background = Engine.DrawCalls.FirstOrDefault(c => c.texture != null && c.texture.name == "radarBG");
		return background == null ? "none" : background.rect.x <= -1000 ? "off-screen" : "on-screen";
	}

	[Fact]
	public void PauseOpensTheExitDialog_ResumeRestartAndHome()
	{
		SavedGameplay();
		Run("send Manager OnResetClick");
		Assert.Contains("state=LEVELEXIT", Run("state"));
		Assert.Contains("active=True", Show("LevelExit(Clone)"));
		// A second tap while the dialog is up: the pause button takes no taps then, and there is still one dialog.
		Assert.Contains("group-input=off", Show("btn_Pause"));
		Run("send Manager OnResetClick");
		Assert.Single(GameObject.FindGameObjectsWithTag("LevelExit"));

		Run("send btn_Resume BtnOnClick");
		Assert.Contains("scene=env_t-rex_02 state=GAMEPLAY", Run("state"));
		Assert.StartsWith("error", Show("LevelExit(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		// A pause left within 3 s drops its ad: none comes during play.
		int ads = AdNetwork.Shown;
		Run("wait 3.5");
		Assert.Equal(ads, AdNetwork.Shown);

		// Restart: the gameplay scene again, the player back at the start, playing.
		Run("stick 0 1", "wait 0.5", "stick 0 0");
		Assert.NotEqual(Vector3.zero, Position("TRex(Clone)"));
		Run("send Manager OnResetClick", "send btn_Restart BtnOnClick", "wait 1");
		Assert.Contains("scene=env_t-rex_02 state=GAMEPLAY previous=LEVELEXIT", Run("state"));
		Assert.Equal(Vector3.zero, Position("TRex(Clone)"));
		Assert.StartsWith("error", Show("LevelExit(Clone)"));

		Run("send Manager OnResetClick", "send btn_Home BtnOnClick", "wait 0.5");
		Assert.Contains("scene=MenuScene state=MAINMENU", Run("state"));
		Assert.Contains("active=True", Show("MainMenu(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void PauseFreezesTimeControlsAndRadar_ResumeRestoresThem()
	{
		SavedGameplay();
		Assert.Equal("on-screen", Radar());
		Run("send Manager OnResetClick", "wait 0.5");
		int ads = AdNetwork.Shown;
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("off-screen", Radar());
		foreach (string button in new[] { "btn_Run", "btn_Attack", "btn_Pause" })
			Assert.Contains("group-input=off", Show(button));
		Run("stick 0 1", "wait 2.4");
		Assert.Equal(ads, AdNetwork.Shown);
		Run("wait 2.6", "stick 0 0");
		Assert.Equal(Vector3.zero, Position("TRex(Clone)"));
		// The pause's ad comes after 3 s of real time, while still paused.
		Assert.Equal(ads + 1, AdNetwork.Shown);

		Run("send btn_Resume BtnOnClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("on-screen", Radar());
		foreach (string button in new[] { "btn_Run", "btn_Attack", "btn_Pause" })
			Assert.Contains("group-input=on", Show(button));
		Run("stick 0 1", "wait 0.5", "stick 0 0");
		Assert.True(Position("TRex(Clone)").z > 1f);
		// Back to gameplay shows an ad; no other comes during play.
		Assert.Equal(ads + 2, AdNetwork.Shown);
		Run("wait 3");
		Assert.Equal(ads + 2, AdNetwork.Shown);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void TutorialJoystickStepThenAttackStep_ThenTheQuestCallout()
	{
		Play.NewGame();
		Play.EnterGameplay();
		// Paused after 0.5 s at the joystick step; the attack buttons are hidden.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("group-alpha=1", Show("Tutorial/JoyStick"));
		Assert.Contains("group-alpha=0", Show("Tutorial/Attack"));
		Assert.Contains("group-alpha=0 group-input=off", Show("btn_Attack"));
		Assert.Contains("group-alpha=0 group-input=off", Show("btn_ChargeAttack"));

		Run("send TutorialController resumeGame", "wait 1.5");
		// Neither an attack nor the step's OK button at the joystick step moves the tutorial on.
		Run("send Manager OnAttackDown", "send Manager OnAttackUp", "send Tutorial onOkBtnClick", "wait 6");
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("tutorialLevel"));
		Assert.Contains("group-alpha=1", Show("Tutorial/JoyStick"));
		// The first forward move: the joystick step goes, the attack step comes 4 s later.
		Run("stick 0 1", "wait 0.1", "stick 0 0");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("tutorialLevel"));
		Run("wait 4.1");
		Assert.Contains("group-alpha=0", Show("Tutorial/JoyStick"));
		Assert.Contains("group-alpha=1", Show("Tutorial/Attack"));
		Assert.Contains("group-alpha=1 group-input=on", Show("btn_Attack"));
		Assert.Contains("active=False", Show("QuestPanelCallout/Camera"));
		// The attack step waits for the attack, however long.
		Run("wait 6");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("tutorialLevel"));
		Assert.Contains("group-alpha=1", Show("Tutorial/Attack"));

		// The first attack finishes the tutorial at once, saved; the quest callout shows 3 s later.
		Run("send Manager OnAttackDown", "wait 0.1", "send Manager OnAttackUp");
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("tutorialDone"));
		Assert.Contains("group-alpha=0", Show("Tutorial/Attack"));
		Run("wait 3.1");
		Assert.Contains("active=True", Show("QuestPanelCallout/Camera"));
		Run("wait 10");
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("tutorialLevel"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void TutorialStepsAreSaved_ARestartResumesAtTheSavedStepOrDone()
	{
		Gameplay();
		Run("wait 1.5", "stick 0 1", "wait 0.1", "stick 0 0");

		// Restarted at the attack step: it shows at once, with the attack buttons.
		Play.Restart();
		Play.EnterGameplay();
		Assert.Contains("group-alpha=0", Show("Tutorial/JoyStick"));
		Assert.Contains("group-alpha=1", Show("Tutorial/Attack"));
		Assert.Contains("group-alpha=1 group-input=on", Show("btn_ChargeAttack"));
		Run("send TutorialController resumeGame", "send Manager OnAttackDown", "wait 0.1", "send Manager OnAttackUp");
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("tutorialDone"));

		// Restarted done: no step shows, the attack buttons stay, and the quest callout comes 3 s into play.
		Play.Restart();
		Play.EnterGameplay();
		Assert.Contains("group-alpha=0", Show("Tutorial/JoyStick"));
		Assert.Contains("group-alpha=0", Show("Tutorial/Attack"));
		Run("send TutorialController resumeGame", "wait 3.1");
		Assert.Contains("group-alpha=1 group-input=on", Show("btn_Attack"));
		Assert.Contains("active=True", Show("QuestPanelCallout/Camera"));
		Assert.True(UserPrefs.tutorialDone);
		Assert.Empty(Play.Exceptions());
	}

	[Theory]
	[InlineData("CloseBtn", false)]
	[InlineData("AcceptBtn", true)]
	[InlineData("RejectBtn", false)]
	public void ChallengePopupButtonsCloseOnlyThePopup(string button, bool accepted)
	{
		Gameplay();
		Assert.Contains("Complete this levele in 70 seconds", Show("lbl_Challenge"));
		Run("send " + button + " OnClick", "wait 0.1");
		Assert.StartsWith("error", Show("ChallengePopup"));
		Assert.Contains("active=True", Show("Tutorial"));
		Assert.Contains("state=GAMEPLAY", Run("state"));
		Assert.Equal(accepted, Constants.ChallengeState);
		// Attacks still find the tutorial's attack pop-up: the hare is hit.
		Near("Hare");
		Attack();
		Assert.Contains("value=0.5", Show("Hare/Canvas/HealthBar"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void KeyKWritesAScreenshotPngThatOpens()
	{
		Gameplay();
		string folder = Path.Combine(Play.DataPath, "Desktop");
		Run("key k", "wait 0.1", "key j", "wait 0.1", "key k", "wait 0.1");
		Assert.Equal(new[] { "testscreen-0.png", "testscreen-1.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));

		byte[] png = File.ReadAllBytes(Path.Combine(folder, "testscreen-0.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
		Assert.Equal(1280, BigEndian(png, 16));
		Assert.Equal(720, BigEndian(png, 20));
		Assert.Equal(8, png[24]);
		Assert.Equal(2, png[25]); // RGB, opaque
		// The image data inflates to one filter byte and 1280 RGB pixels per row, 720 rows.
		MemoryStream data = new MemoryStream();
		for (int at = 8; at < png.Length; at += 12 + BigEndian(png, at))
			if (System.Text.Encoding.ASCII.GetString(png, at + 4, 4) == "IDAT")
				data.Write(png, at + 8, BigEndian(png, at));
		data.Position = 0;
		MemoryStream pixels = new MemoryStream();
		using (ZLibStream z = new ZLibStream(data, CompressionMode.Decompress))
			z.CopyTo(pixels);
		Assert.Equal((1280 * 3 + 1) * 720, pixels.Length);
		Assert.Empty(Play.Exceptions());
	}

	static int BigEndian(byte[] b, int at)
	{
		return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
	}

	[Fact]
	public void EffectsRemoveThemselvesAndFollowThePlayer()
	{
		Gameplay();
		// A claw hit leaves a blood splat for 0.6 s.
		Near("Hare");
		Run("send Manager OnAttackDown", "send Claw enableCollider", "wait 0.1", "send Manager OnAttackUp");
		Assert.Contains("active=True", Show("BloodSplat(Clone)"));
		Run("wait 0.6");
		Assert.StartsWith("error", Show("BloodSplat(Clone)"));
		// Walking through water leaves splashes that go when their particles end.
		Run("move TRex(Clone) 30 0 -32", "stick 0 1", "wait 1", "stick 0 0");
		Assert.Contains("emission=True", Show("WaterSplashEffect(Clone)/Splash"));
		Run("wait 5.5");
		Assert.StartsWith("error", Show("WaterSplashEffect(Clone)"));
		// The stealth pickup's puff goes 1 s after its clip's DestroyEffect event.
		Run("move TRex(Clone) -15 0 0", "wait 0.2", "send StealthEffect3(Clone) DestroyEffect", "wait 0.9");
		Assert.Contains("active=True", Show("StealthEffect3(Clone)"));
		Run("wait 0.2");
		Assert.StartsWith("error", Show("StealthEffect3(Clone)"));

		// Bees swarm within 15 of the honeycomb; highlight circles show within 10 of an animal.
		Run("move TRex(Clone) -40 0 40", "wait 0.1");
		Assert.Contains("emission=True", Show("BeeSwarm"));
		Near("Hare");
		Assert.Contains("emission=False", Show("BeeSwarm"));
		Assert.Contains("shown=True", Show("Hare/HighlightCircle"));
		Assert.Contains("shown=False", Show("Elephant/HighlightCircle"));

		// Thunder takes the lightning's place every 3 s, holding it in between.
		Run("move LightningPos 5 30 20");
		for (int frame = 0; frame < 100 && Position("Thunder") != Position("LightningPos"); frame++)
			Run("wait 0.03");
		Run("move LightningPos -5 30 20", "wait 2.9");
		Assert.Equal(new Vector3(5f, 30f, 20f), Position("Thunder"));
		Run("wait 0.2");
		Assert.Equal(new Vector3(-5f, 30f, 20f), Position("Thunder"));

		// Slow motion (the charge attack's clip events).
		Run("send TRex(Clone) setSlowMotion");
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Contains("sound=PLAYERATTACKSOUND", Run("state"));
		Run("send TRex(Clone) resetSlowMotion");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void SmallParts()
	{
		Play.NewGame();
		// The menu tigers' clip events play their sounds.
		Assert.Contains("sound=PLAYERATTACKSOUND", Run("send Tiger_1 menuAnimationSound", "state"));
		Assert.Contains("sound=PREYEATSOUND", Run("send Tiger_2 RoarSound", "state"));
		Play.EnterGameplay();
		Run("send TutorialController resumeGame");

		Assert.Equal(new float[] { 100, 900, 40, 69, 100 }, Camera.main.layerCullDistances.Skip(8).Take(5));
		Assert.Equal(0f, Camera.main.layerCullDistances[0]);
		// It renders only through its own loop: the camera is off, the object stays on for the loop.
		Assert.False(GameObject.Find("ParticleCamera").GetComponent<Camera>().enabled);
		Assert.Contains("material=Skin1", Show("Body"));

		// A touch makes a joystick where it begins, its end removes it; an end with no joystick does nothing.
		Run("touch Began 200 150");
		Assert.Equal(new Vector3(200f, 150f, 0f), GameObject.FindWithTag("Single Joystick").transform.position);
		Run("touch Ended 200 150", "wait 0.1");
		Assert.Null(GameObject.FindWithTag("Single Joystick"));
		Run("touch Ended 200 150");

		// The evolve area: the upgrade panel while the player is inside (its quest objective 1 is in no quest).
		string quest = Show("lbl_1");
		Run("move TRex(Clone) -40 0 -10", "wait 0.1");
		Assert.Contains("active=True", Show("UpgradeOrBuyPanel"));
		Assert.Equal(quest, Show("lbl_1"));
		Run("move TRex(Clone) 0 0 0", "wait 0.1");
		Assert.Contains("active=False", Show("UpgradeOrBuyPanel"));
		Assert.Contains("sprite=btn-normal", Show("UpgradeOrBuyPanel/btn_Options"));

		Run("send HUD hidehud");
		Assert.StartsWith("error", Show("HUD"));
		Assert.Empty(Play.Exceptions());

		// The tiger's skin follows the saved playerID.
		UserPrefs.playerID = 1;
		UserPrefs.vehicleUnlockArray[1] = true;
		UserPrefs.Save();
		Play.Restart();
		Play.EnterGameplay();
		Assert.Contains("material=Skin2", Show("Body"));
	}
}
