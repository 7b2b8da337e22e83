using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Power-ups, stealth and the buy-more-stealth menu, the cage, companions and the support shop, respawn.
public class ExtrasTests
{
	// A saved game: prefs set as an earlier session left them, then the program started again on them.
	static void SavedGame(Action set)
	{
		Play.NewGame();
		set();
		UserPrefs.Save();
		Play.Restart();
	}

	// Into the gameplay scene; at level 0 the tutorial pauses it, so resume, and let the first attack interval pass.
	static void Enter()
	{
		Play.EnterGameplay();
		Play.Run("send TutorialController resumeGame", "wait 0.5");
	}

	static string Show(string name)
	{
		return Play.Run("show " + name);
	}

	static void MoveTo(float x, float z)
	{
		Play.Run(string.Format(CultureInfo.InvariantCulture, "move TRex(Clone) {0} 0.5 {1}", x, z), "wait 0.2");
	}

	static void WaitUntil(float time)
	{
		Play.Run("wait " + (time - Time.time).ToString(CultureInfo.InvariantCulture));
	}

	// The object with that tag standing on the ground at (x, z), or null.
	static GameObject At(string tag, float x, float z)
	{
		return GameObject.FindGameObjectsWithTag(tag).FirstOrDefault(g => Vector3.Distance(g.transform.position, new Vector3(x, g.transform.position.y, z)) < 0.5f && g.transform.position.y < 2f);
	}

	static int Count(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name && t.gameObject.activeInHierarchy);
	}

	static float BearDistance()
	{
		return Vector3.Distance(GameObject.Find("Bear").transform.position, GameObject.Find("TRex(Clone)").transform.position);
	}

	static float Health(string animal)
	{
		return GameObject.Find(animal).GetComponentInChildren<Slider>().value;
	}

	// One swing at the cage: the player steps up to it (its attack collider touches the cage) and attacks, then steps back.
	static void HitCage()
	{
		Play.Run("move TRex(Clone) 0 0 -42", "send Manager OnAttackDown", "wait 0.2", "send Manager OnAttackUp", "wait 0.7", "move TRex(Clone) 0 0 -46", "wait 0.1");
	}

	static bool CageShown()
	{
		GameObject cage = GameObject.Find("Cage");
		return cage != null && cage.transform.Find("iron_cage").GetComponent<MeshRenderer>().enabled;
	}

	// Holds attack beside the animal, each swing's claw event sent, until it dies; then the eat button and the eat clip's end.
	static void KillAndEat(string animal)
	{
		Play.Run("send Manager OnAttackDown");
		for (int i = 0; i < 5 && Health(animal) >= 0.02f; i++)
		{
			Vector3 a = GameObject.Find(animal).transform.position;
			MoveTo(a.x, a.z - 2f);
			Play.Run("send Claw enableCollider", "wait 0.6");
		}
		Play.Run("send Manager OnAttackUp", "wait 0.8", "send Manager OnEatBtnClick", "wait 1.5", "send TRex(Clone) setFree");
	}

	[Fact]
	public void PowerUpsGiveTheBuffOrAStealthChargeWithAMessageAndComeBackWhereTheyWere()
	{
		Play.NewGame();
		Enter();
		GameObject buff = At("AttackBuffItem", 15f, 0f);

		MoveTo(15f, 4f);
		Play.Run("wait 1");
		Assert.True(buff.transform.position.y > 0.6f, "the item bobs while the player is near");
		Assert.True(buff.GetComponentInChildren<ParticleSystem>().enableEmission);

		MoveTo(15f, 0f);
		float picked = Time.time;
		Assert.Contains("Attack Power activated.", Show("LevelAnimalUnlock(Clone)/lbl_Desc"));
		Assert.Contains("active=True", Show("TRex(Clone)/AttackBuffEffect(Clone)"));
		Assert.Null(At("AttackBuffItem", 15f, 0f));
		Play.Run("send btn_Ok BtnOnClick");

		MoveTo(-15f, 0f);
		Assert.Contains("text=\"4\"", Show("lbl_StealthCounter"));
		Assert.Contains("Stealth Power +1.", Show("LevelAnimalUnlock(Clone)/lbl_Desc"));
		Play.Run("send btn_Ok BtnOnClick");

		// A second attack buff 20 s later restarts the running buff (about 33 s) instead of adding one.
		MoveTo(0f, 0f);
		WaitUntil(picked + 20f);
		MoveTo(15f, 20f);
		Assert.Equal(1, Count("AttackBuffEffect(Clone)"));
		MoveTo(0f, 0f);
		WaitUntil(picked + 40f);
		Assert.Equal(1, Count("AttackBuffEffect(Clone)"));
		WaitUntil(picked + 56f);
		Assert.Equal(0, Count("AttackBuffEffect(Clone)"));

		WaitUntil(picked + 61f);
		Assert.NotNull(At("AttackBuffItem", 15f, 0f));
		Assert.NotNull(At("StealthModeItem", -15f, 0f));
		Assert.Null(At("AttackBuffItem", 15f, 20f));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void StealthChargesAreCappedAtFive()
	{
		SavedGame(() => UserPrefs.stealthCounter = 4);
		Enter();

		MoveTo(-15f, 0f);
		Assert.Contains("text=\"5\"", Show("lbl_StealthCounter"));
		Play.Run("send btn_Ok BtnOnClick");
		// The sixth charge is not counted, but the item is still taken.
		MoveTo(-15f, 20f);
		Assert.Contains("text=\"5\"", Show("lbl_StealthCounter"));
		Assert.Null(At("StealthModeItem", -15f, 20f));
		Assert.Equal(5, PreviewLabs.PlayerPrefs.GetInt("stealthCounter"));
	}

	[Fact]
	public void StealthUsesAChargeAndHidesThePlayerThenNoChargesOpenTheBuyMoreStealthMenu()
	{
		Play.NewGame();
		Enter();

		Play.Run("send Manager OnStealthClick", "send Manager OnStealthClick");
		float on = Time.time;
		Assert.Contains("text=\"2\"", Show("lbl_StealthCounter"));
		Assert.Contains("active=True", Show("TRex(Clone)/StealthEffect(Clone)"));
		// Right beside a bear, which does not attack while stealth lasts, and comes for the player once it has ended.
		Vector3 bear = GameObject.Find("Bear").transform.position;
		MoveTo(bear.x, bear.z - 3f);
		Play.Run("wait 2");
		Assert.False(GameObject.Find("Bear").GetComponent<Animator>().GetBool("IsAttack"));
		WaitUntil(on + 10.5f);
		Assert.Equal(0, Count("StealthEffect(Clone)"));
		float away = BearDistance();
		Play.Run("wait 3");
		Assert.True(BearDistance() < away - 1f, "the bear comes for the player");

		MoveTo(0f, 0f);
		Play.Run("send Manager OnStealthClick", "wait 10.5", "send Manager OnStealthClick", "wait 10.5");
		Assert.Contains("text=\"0\"", Show("lbl_StealthCounter"));
		string menu = Play.Run("send Manager OnStealthClick", "state", "show BuyMoreStealth(Clone)/lbl_StealthPrice");
		Assert.Contains("state=BUYMORESTEALTH", menu);
		Assert.Contains("text=\"1000\"", menu);
		Play.Run("send btn_Cancel BtnOnClick");
		Assert.Equal(0, Count("BuyMoreStealth(Clone)"));
		int shown = AdNetwork.Shown;
		Play.Run("send Manager OnStealthClick", "send btn_Ad BtnOnClick");
		Assert.Equal(shown + 1, AdNetwork.Shown);
		Assert.Equal(0, Count("BuyMoreStealth(Clone)"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void BuyingStealthWithTooFewCoinsGoesToBillingAndWithEnoughTakesTheCoins()
	{
		SavedGame(() => { UserPrefs.stealthCounter = 0; UserPrefs.totalCoins = 500; });
		Enter();
		Play.Run("send Manager OnStealthClick");

		string unpaid = Play.Run("send btn_Buy BtnOnClick", "state");
		Assert.Contains("purchases=com.brilaro.wildtiger.coins2500", unpaid);
		Assert.Contains("coins=500", unpaid);
		Assert.Contains("text=\"0\"", Show("lbl_StealthCounter"));
		Assert.Equal(1, Count("BuyMoreStealth(Clone)"));

		Billing.AnswerPaidForTest(true);
		Assert.Contains("coins=3000", Play.Run("send btn_Buy BtnOnClick", "state"));
		Assert.Contains("coins=2000", Play.Run("send btn_Buy BtnOnClick", "state"));
		Assert.Contains("text=\"3\"", Show("lbl_StealthCounter"));
		Assert.Equal(0, Count("BuyMoreStealth(Clone)"));
		Assert.Equal(3, PreviewLabs.PlayerPrefs.GetInt("stealthCounter"));
	}

	[Fact]
	public void TheThirdHitBreaksTheCageAndFreesTheTrappedTigerForCoinsAndXP()
	{
		Play.NewGame();
		Enter();
		Vector3 wolf = GameObject.Find("OriginalWolf").transform.position;

		HitCage();
		HitCage();
		HitCage();
		Assert.False(CageShown());
		Assert.Equal(4, Count("CagePiece(Clone)"));
		Assert.Contains("text=\"+20$\"", Show("CoinsWon"));
		Assert.Contains("text=\"+10XP\"", Show("XPWon"));
		Assert.Contains("coins=20", Play.Run("state"));
		Play.Run("wait 1");
		Assert.True(Vector3.Distance(wolf, GameObject.Find("OriginalWolf").transform.position) > 2f, "the freed tiger runs");
		Play.Run("wait 4.5");
		Assert.Null(GameObject.Find("Cage"));
		Assert.Equal(0, Count("CagePiece(Clone)"));
		Assert.Empty(Play.Exceptions());
	}

	[Theory]
	[InlineData(0, "OriginalWolf", 20)]
	[InlineData(1, "BigWolf", 20)]
	[InlineData(2, "RoboticWolf", 20)]
	public void TheCageTakesThreeHitsThenNoMoreAndFreesTheTigerOfThePlayerID(int playerID, string freed, int coins)
	{
		SavedGame(() => { UserPrefs.playerID = playerID; UserPrefs.vehicleUnlockArray[playerID] = true; });
		Enter();

		HitCage();
		HitCage();
		Assert.True(CageShown());
		Assert.Contains("coins=0", Play.Run("state"));
		HitCage();
		Assert.False(CageShown());
		Assert.Contains("text=\"+20$\"", Show("CoinsWon"));
		Assert.Contains("coins=" + coins, Play.Run("state"));
		HitCage();
		Assert.Contains("coins=" + coins, Play.Run("state"));
		Assert.Equal(4, Count("CagePiece(Clone)"));
		foreach (string wolf in new[] { "OriginalWolf", "BigWolf", "RoboticWolf" })
			Assert.Equal(wolf == freed, GameObject.Find(wolf).GetComponent<Animator>().GetBool("IsLocomotion"));
	}

	[Fact]
	public void TheSupportShopOffersCompanionsAndUnlockedOnesFollowRunAndHurtThePlayersTarget()
	{
		// None unlocked: the shop's offer panel shows (its button blinks) while the player is at the shop.
		Play.NewGame();
		Enter();
		Assert.Contains("active=False", Show("UpgradeOrBuyPanel"));
		MoveTo(40f, -10f);
		Assert.Contains("active=True", Show("UpgradeOrBuyPanel"));
		string blink = Show("UpgradeOrBuyPanel/btn_Options");
		Play.Run("wait 0.5");
		Assert.NotEqual(blink, Show("UpgradeOrBuyPanel/btn_Options"));
		MoveTo(0f, 0f);
		Assert.Contains("active=False", Show("UpgradeOrBuyPanel"));
		Assert.Contains("sprite=btn-normal", Show("UpgradeOrBuyPanel/btn_Options"));

		// Both unlocked through the family pack: the shop is gone, the companions follow, run and join the attack.
		Play.NewGame();
		Billing.AnswerPaidForTest(true);
		Play.Run("send btn_Pack OnClick btn_Pack");
		Billing.AnswerPaidForTest(false);
		Enter();
		Assert.StartsWith("error: no object", Show("SupportShop"));
		Assert.Contains("active=False", Show("UpgradeOrBuyPanel"));
		Play.Run("stick 0 1", "wait 3", "stick 0 0", "wait 0.5");
		Vector3 player = GameObject.Find("TRex(Clone)").transform.position;
		foreach (string name in new[] { "SupportPlayer1", "SupportPlayer2" })
		{
			Assert.True(Vector3.Distance(player, GameObject.Find(name).transform.position) < 5f, name + " follows");
			Assert.True(player.z > 20f);
		}

		Vector3 bear = GameObject.Find("Bear").transform.position;
		Play.Run("send Manager OnAttackDown");
		MoveTo(bear.x, bear.z - 2f);
		Play.Run("send Claw enableCollider", "send Manager OnAttackUp");
		Assert.Equal(0.8f, Health("Bear"), 3);
		Play.Run("wait 3");
		Assert.True(Health("Bear") < 0.79f, "the companions hurt the target");
		Assert.True(Vector3.Distance(GameObject.Find("SupportPlayer1").transform.position, GameObject.Find("Bear").transform.position) < 4f);
		Assert.Empty(Play.Exceptions());

		// Only the first bought, in the tilt control mode: only it is switched on, and it follows.
		SavedGame(() => { UserPrefs.supportAnimal1 = true; UserPrefs.accelerometerFactor = 1; });
		Enter();
		Assert.False(GameObject.Find("SupportPlayer2").GetComponent<SupportController>().enabled);
		MoveTo(0f, 15f);
		Play.Run("wait 4");
		Assert.True(Vector3.Distance(GameObject.Find("TRex(Clone)").transform.position, GameObject.Find("SupportPlayer1").transform.position) < 5f);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void EatenPreyComeBackWhereTheyWere60sLaterInTheOrderTheyWereEaten()
	{
		Play.NewGame();
		Enter();
		// Each comes back where its pose was last recorded (here at the start), not where it died.
		Vector3 hare = GameObject.Find("Hare").transform.position;
		Vector3 zebra = GameObject.Find("Zebra").transform.position;
		Vector3 rhino = GameObject.Find("Rhino").transform.position;

		KillAndEat("Hare");
		float hareEaten = Time.time;
		Assert.Null(At("Type3Animal", hare.x, hare.z));
		Assert.Contains("coins=30", Play.Run("state"));
		KillAndEat("Zebra");
		Assert.Contains("coins=60", Play.Run("state"));
		KillAndEat("Rhino");
		float rhinoEaten = Time.time;
		MoveTo(0f, 0f);
		// The eaten bodies sink and are removed.
		Play.Run("wait 6");
		Assert.Equal(0, Count("Hare") + Count("Zebra"));
		// The radar draws no blip for a body removed since its last scan.
		Assert.DoesNotContain(Engine.DrawCalls, d => d.texture.name == "blipHare" || d.texture.name == "blipZebra");

		WaitUntil(hareEaten + 60.5f);
		Assert.NotNull(At("Type3Animal", hare.x, hare.z));
		Assert.Null(At("Type3Animal", zebra.x, zebra.z));
		Play.Run("wait 5");
		GameObject back = At("Type3Animal", zebra.x, zebra.z);
		Assert.NotNull(back);
		Assert.Equal("Zebra", back.name);
		// A Type1 body is taken 2 s after the others would be, and comes back 60 s after that.
		WaitUntil(rhinoEaten + 62.5f);
		Assert.Contains("coins=155", Play.Run("state"));
		Assert.Equal("Rhino", At("Type1Animal", rhino.x, rhino.z).name);
		Assert.Empty(Play.Exceptions());
	}
}
