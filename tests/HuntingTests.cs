using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Enter gameplay, move, attack, charge attack, animals, player death, and the rules they rest on.
public class HuntingTests
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	static Animator PlayerAnim { get { return Player.GetComponent<Animator>(); } }

	/// <summary>Main menu → gameplay; at level 0 the tutorial's pause is resumed.</summary>
	static void Enter()
	{
		Play.EnterGameplay();
		Play.Run("send TutorialController resumeGame", "wait 0.5");
	}

	/// <summary>A returning player: progress saved at this level and quest iteration, then the program started again.</summary>
	static void SavedProgress(int level, int iterations)
	{
		Play.NewGame();
		PreviewLabs.PlayerPrefs.SetBool("gameStarted", true);
		PreviewLabs.PlayerPrefs.SetInt("currentExpLevel", level);
		PreviewLabs.PlayerPrefs.SetFloat("expNeeded", 100f);
		PreviewLabs.PlayerPrefs.SetInt("questIterations", iterations);
		PreviewLabs.PlayerPrefs.Flush();
		Play.Restart();
		Enter();
	}

	// A number from the last "show" line, e.g. Num("show HealthBar", "fill").
	static float Num(string command, string key)
	{
		string line = Play.Run(command).Split('\n').Last(l => l.Contains(key + "="));
		string v = line.Substring(line.IndexOf(key + "=") + key.Length + 1).Split(' ')[0];
		return float.Parse(v, inv);
	}

	static float Bar(string animal) { return Num("show " + animal + "/Canvas/HealthBar", "value"); }

	static float Distance(string name) { return Vector3.Distance(GameObject.Find(name).transform.position, Player.transform.position); }

	// Energy has no HUD element; the player's stock is EventHandler's own value.
	static float Energy()
	{
		EventHandler hud = GameObject.Find("Manager").GetComponent<EventHandler>();
		return (float)typeof(EventHandler).GetField("playerUpdatedEnergy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hud);
	}

	// One swing on an animal brought in front of the claw: the attack animation's event enableCollider.
	static void Swing(string animal)
	{
		Play.Run("move " + animal + " 0 0 2.5", "send Claw enableCollider");
	}

	[Fact]
	public void EnteringGameplayShowsThePlayerHudQuestCompassAndRadar()
	{
		Play.NewGame();
		Enter();
		Assert.Equal("TRex(Clone)", Player.name);
		Assert.Equal(1f, Num("show HealthBar", "fill"));
		Assert.True(Num("show HungerBar", "fill") > 0.99f);
		Assert.Equal(1f, Num("show ChargeBar", "fill"));
		Assert.Contains("text=\"Quest: 1 / 20\"", Play.Run("show lbl_questNumber"));
		Assert.Contains("sprite=velociraptor", Play.Run("show image_1"));
		AssertArrowAt("Velociraptor");
		string[] blips = Engine.DrawCalls.Select(d => d.texture.name).ToArray();
		Assert.Equal(new[] { "radarBG", "blipPlayer", "blipFOV" }, blips.Take(3));
		foreach (string n in GameplayPrefabs.Type1.Concat(GameplayPrefabs.Type2).Concat(GameplayPrefabs.Type3))
			Assert.Contains("blip" + n, blips);
		// Away from the origin, the arrow still points from the player at the target.
		Play.Run("move TRex(Clone) 19.5 0 -70", "wait 0.5");
		AssertArrowAt("Velociraptor");

		// The camera follows the player it spawned: 9.3 from its body, looking at it.
		Play.Run("move TRex(Clone) 10 0 10", "wait 1");
		Vector3 toBody = Player.transform.Find("EmptyBody").position - Camera.main.transform.position;
		Assert.InRange(toBody.magnitude, 9.2f, 9.4f);
		Assert.True(Vector3.Angle(Camera.main.transform.forward, toBody) < 1f);

		// Beyond radarMaxDistance (100) an animal gets no blip.
		Play.Run("move Hare 10 0 120", "wait 0.1");
		Assert.DoesNotContain("blipHare", Engine.DrawCalls.Select(d => d.texture.name));

		// The first quest done (the velociraptor), the next launch shows the saved quest 2 and points at its wolf.
		Play.Run("move TRex(Clone) 0 0 0", "send Manager OnAttackDown");
		for (int i = 0; i < 5; i++)
			Play.Run("move Velociraptor 0 0 2.5", "send Claw enableCollider", "wait 0.8");
		Play.Run("send Manager OnAttackUp");
		Play.Restart();
		Enter();
		Assert.Contains("quest=1", Play.Run("state"));
		Assert.Contains("text=\"Quest: 2 / 20\"", Play.Run("show lbl_questNumber"));
		Assert.Contains("sprite=wolf", Play.Run("show image_1"));
		AssertArrowAt("Wolf");
		Assert.Empty(Play.Exceptions());
	}

	static void AssertArrowAt(string target)
	{
		Transform arrow = GameObject.Find("CompassArrow").transform;
		Vector3 to = GameObject.Find(target).transform.position - Player.transform.position;
		Assert.True(Vector3.Angle(arrow.forward, to) < 2f, "arrow " + arrow.forward + " target " + to);
	}

	[Fact]
	public void TheJoystickMovesAndTurnsThePlayerInAndOutOfStealthWithCompanionsAndRainFollowing()
	{
		Play.NewGame();
		// The family pack (paid here) unlocks both companions.
		Billing.AnswerPaidForTest(true);
		Play.Run("send btn_Pack OnClick btn_Pack", "wait 0.5");
		Billing.AnswerPaidForTest(false);
		Enter();
		Transform p = Player.transform;

		Play.Run("stick 0 0.03", "wait 1");
		Assert.Equal(Vector3.zero, p.position);
		Assert.True(PlayerAnim.GetBool("IsIdle"));

		Play.Run("stick 0 1", "wait 1");
		Assert.InRange(p.position.z, 11f, 12.5f);
		Assert.True(PlayerAnim.GetBool("IsLocomotion"));
		Assert.Contains("sound=RUNNING", Play.Run("state"));
		Play.Run("stick 0 -1", "wait 1");
		Assert.InRange(p.position.z, 9f, 10.5f);
		Play.Run("stick 1 0", "wait 1");
		Assert.InRange(p.eulerAngles.y, 30f, 40f);
		Play.Run("stick 0 0", "wait 2");
		Assert.Contains("sound=MUTERUNNING", Play.Run("state"));

		// Companions stay at their places beside and behind the player; the rain keeps 3 units ahead of it.
		foreach (string c in new[] { "SupportPlayer1", "SupportPlayer2" })
			Assert.True(Vector3.Distance(GameObject.Find(c).transform.position, p.position) < 4f, c);
		Vector3 rain = GameObject.Find("Rain").transform.position;
		Assert.Equal(new Vector3(p.position.x, 20f, p.position.z + 3f), rain);

		// Stealth: slower, at 1.8 a second at full push.
		Play.Run("send Manager OnStealthClick", "stick 0 0", "wait 0.5");
		Vector3 from = p.position;
		Play.Run("stick 0 1", "wait 1");
		Assert.True(PlayerAnim.GetBool("IsStealthLocomotion"));
		Assert.InRange(Vector3.Distance(from, p.position), 1.6f, 2f);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void HoldingAttackClawsAnimalsToDeathForCoinsXpAndTheQuest()
	{
		Play.NewGame();
		Enter();
		Play.Run("send Manager OnAttackDown");
		float[] bar = new float[5];
		for (int i = 0; i < 5; i++)
		{
			Swing("Velociraptor");
			bar[i] = Bar("Velociraptor");
			Play.Run("wait 0.8");
		}
		Assert.Equal(new[] { 0.8f, 0.6f, 0.4f, 0.2f, 0f }, bar);
		Assert.Contains("text=\"+75$\"", Play.Run("show CoinsWon"));
		Assert.Contains("coins=85 playerID=0 xpLevel=2 quest=1", Play.Run("state"));
		Assert.Contains("text=\"Quest: 2 / 20\"", Play.Run("show lbl_questNumber"));
		Play.Run("wait 2");
		Assert.Equal(1f, Num("show EatButtonPanel", "group-alpha"));

		// Another swing at the dead body pays nothing more.
		Swing("Velociraptor");
		Assert.Contains("coins=85 playerID=0 xpLevel=2 quest=1", Play.Run("state"));

		// A deer takes two swings.
		Play.Run("wait 0.8");
		Swing("Deer");
		Assert.Equal(0.5f, Bar("Deer"));
		Play.Run("wait 0.8");
		Swing("Deer");
		Play.Run("send Manager OnAttackUp");
		Assert.Contains("text=\"+11XP\"", Play.Run("show XPWon"));
		Assert.Contains("coins=110", Play.Run("state"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void AChargeAttackKillsTheAnimalsAroundThenTheBarRefillsSlowly()
	{
		Play.NewGame();
		Enter();
		Play.Run("move Wolf 0 0 3", "move Bear -3 0 0", "move Goat 0 0 -30");
		Play.Run("send Manager OnChargeAttackBtnClick");
		Assert.InRange(Num("show ChargeBar", "fill"), 0f, 0.001f);
		Assert.Contains("group-alpha=0.5", Play.Run("show btn_ChargeAttack"));
		Assert.True(PlayerAnim.GetBool("IsAttack1"));
		// The charge clip's event.
		Play.Run("wait 0.5", "send TRex(Clone) chargeAttackEffect");
		Assert.True(GameObject.Find("Wolf").GetComponent<Type2NPCAnimalController>().getDeathStatus());
		Assert.True(GameObject.Find("Bear").GetComponent<Type1NPCAnimalController>().getDeathStatus());
		Assert.False(GameObject.Find("Goat").GetComponent<Type3NPCAnimalController>().getDeathStatus());
		Assert.Contains("coins=125", Play.Run("state"));

		// Pressed again before the bar is full: nothing happens.
		Play.Run("wait 2", "send Manager OnChargeAttackBtnClick");
		Assert.False(PlayerAnim.GetBool("IsAttack1"));
		float fill = Num("show ChargeBar", "fill");
		Assert.InRange(fill, 0.03f, 0.05f);
		Assert.Contains("group-alpha=0.5", Play.Run("show btn_ChargeAttack"));
		// The close-up camera hands back to the follow camera.
		Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void AnimalsChaseOrFleeAndTheirBitesHurtAndMakeThePlayerFlinch()
	{
		Play.NewGame();
		Enter();
		Play.Run("move Wolf 0 0 7", "move Velociraptor -7 0 0", "move Deer 10 0 0");
		Play.Run("wait 4");
		// Wolf (detects within 8) and velociraptor (12) come at the player and attack; the deer (17.5) runs off.
		Assert.True(Distance("Wolf") < 3f);
		Assert.True(GameObject.Find("Wolf").GetComponent<Animator>().GetBool("IsAttack"));
		Assert.True(Distance("Velociraptor") < 5f);
		Assert.True(GameObject.Find("Velociraptor").GetComponent<Animator>().GetBool("IsAttack"));
		Assert.True(Distance("Deer") > 14f);

		// Each bite (the clip's deliverAttack event) takes health; the wolf's 4th and the velociraptor's 3rd make the player flinch.
		bool[] flinch = new bool[7];
		float before = 1f;
		for (int i = 0; i < 7; i++)
		{
			Play.Run(i < 4 ? "send Wolf deliverAttackType2" : "send Velociraptor deliverAttackType1");
			flinch[i] = PlayerAnim.GetBool("IsHit");
			Play.Run("wait 0.8");
			float fill = Num("show HealthBar", "fill");
			Assert.True(fill < before, "bite " + i);
			before = fill;
		}
		Assert.Equal(new[] { false, false, false, true, false, false, true }, flinch);

		// A bite from out of reach (8 for a velociraptor) does nothing.
		Play.Run("move Velociraptor -9 0 0", "send Velociraptor deliverAttackType1", "wait 0.8");
		Assert.Equal(before, Num("show HealthBar", "fill"));

		// Away from the player, a wolf wanders: it walks and then stops.
		Play.Run("move Wolf 0 0 -30", "wait 3");
		Assert.True(GameObject.Find("Wolf").GetComponent<Animator>().GetBool("IsLocomotion"));
		Assert.True(Distance("Wolf") > 8f);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void AtZeroHealthThePlayerDiesOnceAndTheLevelRestartsFourSecondsLater()
	{
		Play.NewGame();
		Enter();
		Play.Run("move Bear 0 0 4");
		GameObject player = Player;
		int ads = AdNetwork.Shown, bites = 0;
		while (!player.GetComponent<PlayerController>().getDeathStatus() && bites < 30)
		{
			ads = AdNetwork.Shown;
			Play.Run("send Bear deliverAttackType1", "wait 0.6");
			bites++;
		}
		// 7 damage a bite, health 110 for the first tiger (divisor 6): 19 bites.
		Assert.Equal(19, bites);
		Assert.Equal(0f, Num("show HealthBar", "fill"));
		Assert.True(PlayerAnim.GetBool("IsDeath"));
		Assert.Equal(ads + 1, AdNetwork.Shown);
		Assert.Single(Analytics.Events, "Fox::Death");
		Assert.Contains("sound=PLAYER", Play.Run("state"));

		// More bites on the dead player change nothing.
		Play.Run("send Bear deliverAttackType1", "wait 2.5");
		Assert.Equal(ads + 1, AdNetwork.Shown);
		Assert.Single(Analytics.Events, "Fox::Death");
		Assert.True(player != null);
		Play.Run("wait 1");
		Assert.True(player == null);
		Assert.Contains("scene=env_t-rex_02", Play.Run("state"));
		Assert.Equal(1f, Num("show HealthBar", "fill"));
		Assert.Empty(Play.Exceptions());
	}

	// Bite damage = base + 1.5 × level + 5 × quest iterations, divided by the tiger's size (6 for the first) times 5,
	// out of a health of 100 + 10 × health upgrades (1) + 20 × level.
	[Theory]
	[InlineData("Wolf", 2, 4f, 0, 0)]
	[InlineData("Velociraptor", 1, 5f, 0, 0)]
	[InlineData("Rhino", 1, 6f, 0, 0)]
	[InlineData("Bear", 1, 7f, 0, 0)]
	[InlineData("Wolf", 2, 4f, 4, 2)]
	[InlineData("Rhino", 1, 6f, 4, 2)]
	public void ABiteTakesHealthBySpeciesLevelAndIterations(string animal, int type, float baseAttack, int level, int iterations)
	{
		if (level == 0)
		{
			Play.NewGame();
			Enter();
		}
		else
			SavedProgress(level, iterations);
		Play.Run("move " + animal + " 0 0 4");
		float frame = Engine.FrameTime;
		try
		{
			// Short frames, so the bar settles within a frame's step of the new health.
			Engine.FrameTime = 0.001f;
			Play.Run("send " + animal + " deliverAttackType" + type, "wait 0.45");
		}
		finally
		{
			Engine.FrameTime = frame;
		}
		float damage = (baseAttack + 1.5f * level + 5f * iterations) / 6f * 5f;
		Assert.Equal(1f - damage / (110f + 20f * level), Num("show HealthBar", "fill"), 0.0005);
	}

	// A claw hit takes a fixed share of an animal's bar by its type, whatever the player's level.
	[Theory]
	[InlineData(0, 0)]
	[InlineData(4, 2)]
	public void AClawHitTakesAShareBySpecies(int level, int iterations)
	{
		if (level == 0)
		{
			Play.NewGame();
			Enter();
		}
		else
			SavedProgress(level, iterations);
		Play.Run("send Manager OnAttackDown");
		Swing("Bear");
		Assert.Equal(0.8f, Bar("Bear"));
		Play.Run("move Bear -20 0 0", "wait 0.8");
		Swing("Wolf");
		Assert.Equal(0.75f, Bar("Wolf"));
		Play.Run("move Wolf 20 0 0", "wait 0.8");
		Swing("Deer");
		Assert.Equal(0.5f, Bar("Deer"));
		Play.Run("send Manager OnAttackUp");
	}

	[Fact]
	public void HeldAttackRepeatsEvery0_8SecondsAndEachCosts5Energy()
	{
		Play.NewGame();
		Enter();
		float energy = Energy(), last = energy;
		List<float> starts = new List<float>();
		Play.Run("send Manager OnAttackDown");
		for (int f = 0; f < 120; f++)
		{
			if (Energy() != last)
				starts.Add(Time.time);
			last = Energy();
			Play.Run("wait 0.033");
		}
		Assert.True(starts.Count == 5, string.Join(" ", starts));
		for (int i = 1; i < starts.Count; i++)
			Assert.InRange(starts[i] - starts[i - 1], 0.8f, 0.84f);
		Assert.Equal(energy - 25f, Energy());

		// Released just after an attack and pressed again within the interval: the next attack still waits for it; released: no more.
		float attackAt = NextAttack(ref last);
		Play.Run("send Manager OnAttackUp", "wait 0.3", "send Manager OnAttackDown");
		Assert.Equal(last, Energy());
		Assert.InRange(NextAttack(ref last) - attackAt, 0.8f, 0.84f);
		Play.Run("send Manager OnAttackUp", "wait 2");
		Assert.Equal(energy - 35f, Energy());
	}

	// Frame by frame until the energy drops: the time of that attack.
	static float NextAttack(ref float last)
	{
		for (int f = 0; f < 60 && Energy() == last; f++)
			Play.Run("wait 0.033");
		last = Energy();
		return Time.time;
	}

	[Fact]
	public void AChargeAttackReaches5AroundThePlayerAndRefillsAt0_017ASecond()
	{
		Play.NewGame();
		Enter();
		// Each animal's trigger sphere (radius 2) counts: a centre at 6.5 is within 5, one at 7.5 is not.
		Play.Run("move Wolf 0 0 6.5", "move Bear -7.5 0 0", "move Hare 4.5 0 0");
		Play.Run("send Manager OnChargeAttackBtnClick", "send TRex(Clone) chargeAttackEffect");
		Assert.True(GameObject.Find("Wolf").GetComponent<Type2NPCAnimalController>().getDeathStatus());
		Assert.True(GameObject.Find("Hare").GetComponent<Type3NPCAnimalController>().getDeathStatus());
		Assert.False(GameObject.Find("Bear").GetComponent<Type1NPCAnimalController>().getDeathStatus());
		// Each animal pays once, though both of its colliders are in reach: 50 for the wolf, 25 for the hare.
		Assert.Contains("coins=75", Play.Run("state"));

		float from = Num("show ChargeBar", "fill");
		Play.Run("wait 10");
		Assert.Equal(0.17f, Num("show ChargeBar", "fill") - from, 0.005);
		Assert.Contains("group-alpha=0.5", Play.Run("show btn_ChargeAttack"));
	}

	// PlayerController.navigation: idle while y is in (-0.1, 0.05) and x in (-0.1, 0.1); forward above 0.05 (11.5 × y a second,
	// always at run speed); back below -0.1 (2 × |y|); a turn beyond ±0.1 sideways (0.7° a physics step at full push, 0.5 of it at 0.1).
	[Fact]
	public void TheJoystickDeadZonesSplitIdleForwardBackAndTurn()
	{
		Play.NewGame();
		Enter();
		Transform p = Player.transform;
		Tuple<string, float, float>[] cases = {
			Tuple.Create("0 0.04", 0f, 0f), Tuple.Create("0.09 0", 0f, 0f), Tuple.Create("-0.09 -0.09", 0f, 0f),
			Tuple.Create("0 0.06", 0.69f, 0f), Tuple.Create("0 1", 11.5f, 0f), Tuple.Create("0 -0.11", -0.22f, 0f), Tuple.Create("0 -1", -2f, 0f),
			Tuple.Create("0.11 0", 0f, 17.7f), Tuple.Create("-1 0", 0f, -35f), Tuple.Create("0.09 0.5", 5.75f, 0f),
		};
		foreach (Tuple<string, float, float> c in cases)
		{
			Play.Run("stick 0 0", "wait 0.1");
			Vector3 from = p.position, forward = p.forward;
			float yaw = p.eulerAngles.y;
			Play.Run("stick " + c.Item1, "wait 0.45");
			// Half a second of physics steps (the stick's frame and the wait).
			Assert.Equal(c.Item2 / 2f, Vector3.Dot(p.position - from, forward), 0.02);
			Assert.Equal(c.Item3 / 2f, Mathf.DeltaAngle(yaw, p.eulerAngles.y), 0.2);
			Assert.Equal(c.Item2 == 0f && c.Item3 == 0f, PlayerAnim.GetBool("IsIdle"));
		}
	}

	[Fact]
	public void AnimalsIgnoreThePlayerInStealthUntilItEnds()
	{
		Play.NewGame();
		Enter();
		Play.Run("send Manager OnStealthClick", "move Wolf 0 0 2", "move Velociraptor 0 0 -3", "move Deer 6 0 0", "wait 2");
		Assert.False(GameObject.Find("Wolf").GetComponent<Animator>().GetBool("IsAttack"));
		Assert.False(GameObject.Find("Velociraptor").GetComponent<Animator>().GetBool("IsAttack"));
		Assert.Equal(6f, Distance("Deer"), 0.05);
		Assert.True(GameObject.Find("Deer").GetComponent<Animator>().GetBool("IsIdle"));

		// Stealth lasts 10 seconds; then they see the player again.
		Play.Run("wait 8", "move Wolf 0 0 2", "move Deer 6 0 0", "wait 1");
		Assert.True(GameObject.Find("Wolf").GetComponent<Animator>().GetBool("IsAttack"));
		Assert.True(Distance("Deer") > 7f);
	}
}
