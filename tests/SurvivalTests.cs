using System.Linq;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

// Eat, drink, dig, sleep, hunger and health, experience, quests; then the rules they rest on.
public class SurvivalTests
{
	// ExperienceManager's table: experience needed from level n to n+1.
	static readonly int[] Needed = { 10, 32, 64, 105, 154, 210, 273, 342, 418, 501, 589, 683, 783, 888, 998, 1114, 1235, 1361, 1492, 1628 };

	/// <summary>A fresh launch into the gameplay scene; at level 0 the tutorial's pause is resumed.</summary>
	static void NewGameplay()
	{
		Play.NewGame();
		Play.EnterGameplay();
		Play.Run("send TutorialController resumeGame", "move TRex(Clone) 0 0 0");
	}

	/// <summary>A launch on a save written by an earlier session (the keys ExperienceManager and UserPrefs write), into gameplay.</summary>
	static void SavedGameplay(int level, float points, int quest, int iterations = 0, int healthBars = 1)
	{
		Play.NewGame();
		Prefs.SetBool("gameStarted", true);
		Prefs.SetInt("currentExpLevel", level);
		Prefs.SetFloat("currentExpPoints", points);
		Prefs.SetFloat("expNeeded", Needed[level]);
		Prefs.SetInt("currentQuest", quest);
		Prefs.SetInt("questIterations", iterations);
		Prefs.SetInt("HealthBarCounter", healthBars);
		Prefs.Flush();
		Play.Restart();
		Play.EnterGameplay();
		Play.Run("send TutorialController resumeGame", "move TRex(Clone) 0 0 0");
	}

	/// <summary>Holds attack; each swing's clip event arms the claw while the animal stands in front of the jaws.</summary>
	static string Claw(string animal, int hits)
	{
		string output = Play.Run("send Manager OnAttackDown");
		for (int i = 0; i < hits; i++)
			output += Play.Run("wait 0.85", "move " + animal + " 0 0 2", "send Claw enableCollider");
		return output + Play.Run("send Manager OnAttackUp");
	}

	/// <summary>Taps the charge button; its clip event kills every animal within 5 of the player.</summary>
	static string Charge(string animal)
	{
		return Play.Run("move " + animal + " 0 0 2", "send Manager OnChargeAttackBtnClick", "send TRex(Clone) chargeAttackEffect");
	}

	static string Show(string name)
	{
		return Play.Run("show " + name);
	}

	static float Fill(string bar)
	{
		string s = Show(bar);
		int at = s.IndexOf("fill=") + 5;
		return float.Parse(s.Substring(at, s.IndexOf(' ', at) - at), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>The quest description panel is in view: shown (alpha 1) and not slid out (its Animator's goHide).</summary>
	static bool Described()
	{
		GameObject panel = GameObject.Find("QuestDescription");
		return panel.GetComponent<CanvasGroup>().alpha == 1f && !panel.GetComponent<Animator>().GetBool("goHide");
	}

	static int Count(string name)
	{
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name && t.gameObject.activeInHierarchy);
	}

	[Fact]
	public void EatingAPreyCarrionAndHoneycombRefillsHungerAndPays()
	{
		SavedGameplay(2, 0, 7);
		Claw("Deer", 2);
		Assert.Contains("coins=25 ", Play.Run("state"));
		Play.Run("wait 2.5");
		Assert.Contains("group-alpha=1", Show("EatButtonPanel"));
		Assert.True(Fill("HungerBar") < 1f);
		Play.Run("send Manager OnEatBtnClick", "wait 1.3");
		Assert.Equal(1f, Fill("HungerBar"));
		Assert.Contains("coins=30 ", Play.Run("state"));
		Assert.Contains("+2XP", Show("XPWon"));
		// The eat clip's end frees the player; then the carrion of quest 7 (two lie within reach), then the honeycomb.
		Play.Run("send TRex(Clone) setFree", "move TRex(Clone) -50 0 30", "wait 0.1");
		Assert.Contains("group-alpha=1", Show("EatButtonPanel"));
		Play.Run("send Manager OnEatBtnClick", "wait 1.3", "send TRex(Clone) setFree");
		Assert.Equal(1, Count("Carrion"));
		Assert.Contains("xpLevel=2 ", Play.Run("state"));
		// 11 XP for the deer, 2 for eating it, 6 for each carrion: 25 of the 64 level 2 needs.
		Assert.Contains("text=\"39 %\"", Show("ExperiencePercentage"));
		Play.Run("move TRex(Clone) -45 0 44", "wait 0.1", "send Manager OnEatBtnClick", "send HoneyComb getEaten 0", "wait 2.2");
		Assert.Equal(0, Count("HoneyComb"));
		Assert.Contains("coins=40 ", Play.Run("state"));
		Assert.Equal(1f, Fill("HungerBar"));
		// Eating again with nothing left to eat gives nothing.
		Play.Run("send TRex(Clone) setFree", "send Manager OnEatBtnClick", "wait 1.5");
		Assert.Contains("coins=40 ", Play.Run("state"));

		// A dead fox's eat button: shown beside it, gone once the player walks off, and not back while the player is away.
		Play.Run("send TRex(Clone) setFree", "move TRex(Clone) 0 0 0");
		Claw("Fox", 4);
		Play.Run("wait 2.5");
		Assert.Contains("group-alpha=1", Show("EatButtonPanel"));
		Play.Run("move TRex(Clone) 20 0 0", "wait 0.1", "move TRex(Clone) 0 0 0", "wait 0.1", "move TRex(Clone) 20 0 0", "wait 16");
		Assert.Contains("group-alpha=0", Show("EatButtonPanel"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void DrinkingAtWaterSplashesAndCongratulatesOrQueuesBehindTheQuestDescription()
	{
		NewGameplay();
		Assert.Contains("group-alpha=0", Show("DrinkButtonPanel"));
		Play.Run("move TRex(Clone) 30 0 -30", "wait 0.1");
		Assert.Contains("group-alpha=1", Show("DrinkButtonPanel"));
		Assert.Contains("sound=WATERSPLASHSOUND", Play.Run("send Manager OnDrinkDown", "send Manager OnDrinkBtnClick", "send Manager OnDrinkUp", "state"));
		Assert.Equal(1, Count("WaterSurfaceSplash(Clone)"));
		Assert.Contains("group-alpha=0", Show("DrinkButtonPanel"));
		Play.Run("wait 0.8");
		Assert.Equal(1, Count("CongratulationsMenu(Clone)"));
		// Leaving the water hides the button; with the quest description open the menu waits for its OK.
		Play.Run("move TRex(Clone) 0 0 0", "wait 5", "send QuestDescription onShowPanelClick", "move TRex(Clone) 30 0 -30", "wait 0.1", "send Manager OnDrinkBtnClick", "wait 0.8");
		Assert.Equal(0, Count("CongratulationsMenu(Clone)"));
		Play.Run("send QuestDescription onBtnClick", "wait 2.1");
		Assert.Equal(1, Count("CongratulationsMenu(Clone)"));
		Assert.False(Described());
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void DiggingSplashesEveryWaterPlaneUntilReleased()
	{
		NewGameplay();
		int planes = GameObject.FindGameObjectsWithTag("WaterPlaneMesh").Length;
		Assert.Contains("sound=DIGSOUND", Play.Run("send Manager OnDigDown", "state"));
		Assert.Equal(planes, Count("WaterSurfaceSplash(Clone)"));
		Play.Run("send Manager OnDigUp", "send Manager OnDigUp");
		Assert.Equal(0, Count("WaterSurfaceSplash(Clone)"));
		Play.Run("send Manager OnDigDown", "send Manager OnDigUp");
		Assert.Equal(0, Count("WaterSurfaceSplash(Clone)"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void SleepingRestoresHealthAndSwitchesDayAndNight()
	{
		SavedGameplay(1, 0, 1, 3, 10);
		Play.Run("wait 9", "move TRex(Clone) -30 0 -30", "wait 0.1");
		Assert.Contains("group-alpha=1", Show("SleepButtonPanel"));
		for (int i = 0; i < 3; i++)
			Play.Run("move Bear -30 0 -27", "send Bear deliverAttackType1", "wait 0.4");
		float bitten = Fill("HealthBar");
		Assert.True(bitten < 1f);
		// The sleep button hides the panel and starts the sleep clip; the clip's event restores the stats.
		Play.Run("send SleepingPlace hidePanel", "send TRex(Clone) sleepAnimation", "send TRex(Clone) SleepEffect");
		Assert.Contains("active=True", Show("NightEffect"));
		Assert.Equal(1, Count("SleepEffect(Clone)"));
		Assert.Equal(1, Count("CongratulationsMenu(Clone)"));
		Play.Run("wait 4");
		Assert.Equal(bitten, Fill("HealthBar"), 3);
		Play.Run("wait 1.5");
		Assert.Equal(1f, Fill("HealthBar"));
		// Full is the full the health upgrades give, as before the bites: the same bites take the bar to the same place.
		for (int i = 0; i < 3; i++)
			Play.Run("move Bear -30 0 -27", "send Bear deliverAttackType1", "wait 0.4");
		Assert.Equal(bitten, Fill("HealthBar"), 3);
		// Back within 10 s of the last sleep: no panel. Later: the panel, and a second sleep brings the day.
		Play.Run("move TRex(Clone) 0 0 0", "wait 0.1", "move TRex(Clone) -30 0 -30", "wait 0.1");
		Assert.Contains("group-alpha=0", Show("SleepButtonPanel"));
		Play.Run("move TRex(Clone) 0 0 0", "wait 5", "move TRex(Clone) -30 0 -30", "wait 0.1");
		Assert.Contains("group-alpha=1", Show("SleepButtonPanel"));
		Play.Run("send SleepingPlace hidePanel", "send TRex(Clone) SleepEffect");
		Assert.Contains("active=False", Show("NightEffect"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void HungerDrainsAndLowHealthWarns()
	{
		SavedGameplay(1, 0, 1, 3);
		Play.Run("wait 10");
		Assert.InRange(Fill("HungerBar"), 0.96f, 0.97f);
		Assert.Equal(1f, Fill("HealthBar"));
		bool blink = false, sound = false, blood = false;
		GUITexture overlay = GameObject.Find("BloodyScreen").GetComponent<GUITexture>();
		for (int i = 0; i < 6; i++)
			Play.Run("move Bear 0 0 3", "send Bear deliverAttackType1", "wait 0.5");
		for (int frame = 0; frame < 45; frame++)
		{
			blink |= Show("HealthBarPanel").Contains("group-alpha=0.5");
			sound |= Play.Run("state").Contains("sound=PLAYERHEALTHDOWNSOUND");
			blood |= overlay.color.a > 1f;
			Play.Run("wait 0.03");
		}
		Assert.True(Fill("HealthBar") <= 0.2f);
		Assert.True(blink && sound && blood);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void AKillGivesExperienceLevelUpsFullHealthAndIsKeptOnRestart()
	{
		SavedGameplay(0, 0, 0, 3);
		for (int i = 0; i < 3; i++)
			Play.Run("move Bear 0 0 3", "send Bear deliverAttackType1", "wait 0.5");
		Assert.True(Fill("HealthBar") < 0.6f);
		Claw("Deer", 2);
		// Deer: 11 XP × 4 (three quest rounds done) = 44: level 0 needs 10, level 1 32, so level 2 with 2 of 64 carried;
		// a level-complete menu for each (no quest description open).
		Assert.Contains("xpLevel=2 ", Play.Run("state"));
		Assert.Contains("text=\"3 %\"", Show("ExperiencePercentage"));
		Assert.Equal(2, Count("LevelComplete(Clone)"));
		// Health regrows 5 s after the last bite, from the full stats of the new level.
		Play.Run("wait 2.5");
		Assert.True(Fill("HealthBar") < 0.6f);
		Play.Run("wait 0.5");
		Assert.Equal(1f, Fill("HealthBar"));
		Play.Restart();
		Play.EnterGameplay();
		Assert.Contains("xpLevel=2 quest=0", Play.Run("state"));
		Assert.Contains("text=\"3 %\"", Show("ExperiencePercentage"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void QuestsCompleteRewardAndAdvanceAndAreKeptOnRestart()
	{
		NewGameplay();
		Assert.Contains("text=\"Quest: 1 / 20\"", Show("lbl_questNumber"));
		Assert.Contains("sprite=velociraptor", Show("image_1"));
		Play.Run("wait 3"); // past the ad the tutorial's pause brings
		// Quest 1 (a velociraptor) by a charge attack: 75 $ for the kill, 10 $ and 20 XP for the quest; quest 1's kill opens the
		// description at once (QuestUIListener), and the level-up waits behind it.
		Charge("Velociraptor");
		Assert.Contains("coins=85 playerID=0 xpLevel=1 quest=1", Play.Run("state"));
		Assert.Contains("text=\"Quest: 2 / 20\"", Show("lbl_questNumber"));
		Assert.Contains("sprite=wolf", Show("image_1"));
		Assert.Contains("text=\"0 / 1\"", Show("lbl_1"));
		Assert.Contains("Reward:  20 XP", Show("lbl_reward"));
		Assert.DoesNotContain("active=True", Show("Mate"));
		Assert.True(Described());
		Assert.Equal(0, Count("LevelComplete(Clone)"));
		// OK on quest 2's description shows no ad; the level-complete menu 2 s later. A deer is no target of quest 2.
		int ads = AdNetwork.Shown;
		Play.Run("send QuestDescription onBtnClick", "wait 2.1");
		Assert.Equal(1, Count("LevelComplete(Clone)"));
		Play.Run("wait 1.5");
		Assert.Equal(ads, AdNetwork.Shown);
		Claw("Deer", 2);
		Assert.Contains("quest=1", Play.Run("state"));
		Assert.Contains("text=\"0 / 1\"", Show("lbl_1"));
		// Quest 2 (a wolf) by the claw: the description at once, the level-up waits behind it; the mate comes.
		Claw("Wolf", 4);
		Assert.Contains("quest=2", Play.Run("state"));
		Assert.True(Described());
		Assert.Contains("active=True", Show("Mate"));
		Assert.Contains("active=False", Show("MateLock"));
		Assert.Equal(0, Count("LevelComplete(Clone)"));
		Play.Run("send QuestDescription onBtnClick", "wait 2.1");
		Assert.Equal(1, Count("LevelComplete(Clone)"));
		Assert.True(AdNetwork.Shown > ads);
		string level = Play.Run("state").Split('\n')[1].Split(' ')[2];
		Play.Restart();
		Play.EnterGameplay();
		Assert.Contains(level + " quest=2", Play.Run("state"));
		Assert.Contains("text=\"Quest: 3 / 20\"", Show("lbl_questNumber"));
		Assert.Empty(Play.Exceptions());
	}

	// ExperienceManager: gains × (questIterations + 1); one gain may cross several levels, the surplus carried; level 20 is the cap.
	[Theory]
	[InlineData(0, 0, 0, new[] { 51 }, 2, "14 %")]
	[InlineData(0, 0, 2, new[] { 3 }, 0, "90 %")]
	[InlineData(1, 30, 1, new[] { 40 }, 3, "13 %")]
	[InlineData(19, 1600, 0, new[] { 100, 5000 }, 20, "100 %")]
	public void ExperienceTableLevelsUpCarriesTheSurplusAndStopsAt20(int level, float points, int iterations, int[] gains, int expectedLevel, string shown)
	{
		SavedGameplay(level, points, 1, iterations);
		foreach (int gain in gains)
			Play.Run("send Manager saveExp " + gain);
		Assert.Contains("xpLevel=" + expectedLevel + " ", Play.Run("state"));
		Assert.Contains("text=\"" + shown + "\"", Show("ExperiencePercentage"));
		Assert.Equal(expectedLevel, Prefs.GetInt("currentExpLevel"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void AQuestTargetCountsOnceAndTheChainWrapsAfterQuest20()
	{
		SavedGameplay(5, 0, 19);
		Play.Run("send Manager updateQuest 16", "send Manager updateQuest 16");
		Assert.Contains("quest=19", Play.Run("state"));
		Assert.Contains("text=\"1 / 1\"", Show("lbl_1"));
		Assert.Contains("text=\"0 / 1\"", Show("lbl_2"));
		Play.Run("send Manager updateQuest 14");
		Assert.Contains("quest=0", Play.Run("state"));
		Assert.Contains("text=\"Quest: 1 / 20\"", Show("lbl_questNumber"));
		Assert.Equal(1, UserPrefs.questIterations);
		Assert.Equal(1, Prefs.GetInt("questIterations"));
		Assert.Equal(0, Prefs.GetInt("currentQuest"));
		// The next round's rewards count double: quest 1 gives 20 × 2.
		float before = ExperienceManager.currentExpPoints;
		Play.Run("send Manager updateQuest 21");
		Assert.Equal(before + 40, ExperienceManager.currentExpPoints);

		// The rest of the round in this session, quests 2 to 20, wraps again with every list full: a kill of no target of quest 1 completes nothing.
		foreach (int prey in new[] { 8, 4, 19, 12, 17, 11, 21, 4, 5, 14, 8, 8, 13, 7, 21, 12, 16, 13, 14, 5, 12, 7, 21, 17, 19, 11, 16, 14 })
			Play.Run("send Manager updateQuest " + prey);
		Assert.Equal(2, UserPrefs.questIterations);
		Play.Run("send Manager updateQuest 8");
		Assert.Contains("quest=0", Play.Run("state"));
		Assert.Empty(Play.Exceptions());
	}

	// Entering quest 9 or 14 brings a boss; finishing by a charge attack shows the description 4 s later; the boss can be killed.
	[Theory]
	[InlineData(8, "Sheep", "Wolf", "MightyBear")]
	[InlineData(13, "Zebra", "Zebra", "MightyVelociraptor")]
	public void EnteringQuests9And14BringsABoss(int quest, string prey1, string prey2, string boss)
	{
		SavedGameplay(5, 0, quest);
		Play.Run("send QuestDescription onBtnClick");
		Assert.Equal(0, Count(boss) + Count(boss + "(Clone)"));
		Play.Run("move " + prey2 + " 1 0 1");
		Charge(prey1);
		Assert.Contains("quest=" + (quest + 1), Play.Run("state"));
		Assert.Equal(1, Count(boss) + Count(boss + "(Clone)"));
		Assert.False(Described());
		Play.Run("wait 4");
		Assert.True(Described());
		// The bodies out of the claw's way; the boss's five hits give the kill's 75 $.
		Play.Run("move " + prey1 + " 20 0 -20", "move " + prey2 + " 25 0 -20");
		int coins = UserPrefs.totalCoins;
		Claw(Count(boss) > 0 ? boss : boss + "(Clone)", 5);
		Assert.Equal(coins + 75, UserPrefs.totalCoins);
		Assert.Empty(Play.Exceptions());
	}

	// Quests 7 and 11 lie carrion at its three places; leaving them takes it away.
	[Theory]
	[InlineData(6, new[] { 21, 4 }, 3)]
	[InlineData(7, new[] { 5 }, 0)]
	[InlineData(10, new[] { 13 }, 3)]
	public void Quests7And11LayCarrion(int quest, int[] targets, int carrion)
	{
		SavedGameplay(5, 0, quest);
		foreach (int target in targets)
			Play.Run("send Manager updateQuest " + target);
		Play.Run("wait 0.1");
		Assert.Contains("quest=" + (quest + 1), Play.Run("state"));
		Assert.Equal(carrion, Count("Carrion") + Count("Carrion(Clone)"));
	}

	// EventHandler: health regrows only 5 s after the last bite; with hunger at zero health drains instead.
	[Fact]
	public void HealthRegrowsFiveSecondsAfterTheLastHitAndDrainsWhenHungry()
	{
		SavedGameplay(1, 0, 1, 3);
		Play.Run("move Bear 0 0 3", "send Bear deliverAttackType1", "wait 0.5", "move Bear 0 0 3", "send Bear deliverAttackType1", "wait 0.5");
		float bitten = Fill("HealthBar");
		Assert.True(bitten < 0.8f);
		Play.Run("wait 3.5");
		Assert.Equal(bitten, Fill("HealthBar"), 3);
		Play.Run("wait 1.5");
		float regrown = Fill("HealthBar");
		Assert.True(regrown > bitten);
		// The hunger bar as 285 s without food leave it.
		GameObject.Find("HungerBar").GetComponent<UnityEngine.UI.Image>().fillAmount = 0.001f;
		Play.Run("wait 0.5");
		Assert.Equal(0f, Fill("HungerBar"));
		float hungry = Fill("HealthBar");
		Play.Run("wait 2");
		Assert.True(Fill("HealthBar") < hungry);
		Assert.Empty(Play.Exceptions());
	}
}
