/*
 * Drives the menus, store, rate prompt, popups and sound through text commands to Play.Run, such
 * as send, show, state, open, click and wait. Each test then checks the text those commands
 * return, the saved prefs, the billing requests and the analytics events. Every test begins with
 * Launch, which starts a first launch and, when given prefs, saves them and restarts so the
 * program reads them as a returning player's would. Billing answers requests unpaid unless a test
 * sets AnswerPaidForTest(true), so most purchase paths are checked for changing nothing. Purchases
 * reduces the billing log to the last part of each product id, so the tests compare it against
 * Pack plus an amount.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menus, purchases, rate prompt, popups and sound, driven through the start's commands.
public class MenuTests
{
	// Product ids by their last part.
	const string Pack = "coins";
	/// <summary>
	/// The tests match this both in billing's log text and in the result of Purchases.
	/// </summary>
	const string FamilyPack = "unlockfamily";

	static string[] Purchases()
	{
		// Keeps the text after the last dot, so an id ending in ".coins2500" becomes "coins2500".
		// An id with no dot stays whole, because LastIndexOf gives -1 and Substring(0) keeps
		// everything.
		return Billing.Requests.Select(r => r.Substring(r.LastIndexOf('.') + 1)).ToArray();
	}

	// A launch on saved prefs: a first launch, the prefs the player saved, then the program started again.
	static void Launch(Action saved = null)
	{
		Play.NewGame();
		// Without saved prefs, the test runs on the fresh first launch with no restart.
		if (saved != null)
		{
			saved();
			// Saved before the restart so the relaunch reads these values from the stored prefs
			// rather than from memory.
			UserPrefs.Save();
			Play.Restart();
		}
	}

	static string Show(string name)
	{
		// The answer is a line such as "name: active=... key=value ..."; the tests search it with
		// Contains or StartsWith.
		return Play.Run("show " + name);
	}

	static string RateUsPrompt()
	{
		// Three level completions in a row, then the state line. The third becomes RATEUS only
		// while the player has not rated; otherwise it stays LEVELCOMPLETE.
		return Play.Run("send GameManager ChangeState LEVELCOMPLETE", "send GameManager ChangeState LEVELCOMPLETE", "send GameManager ChangeState LEVELCOMPLETE", "state");
	}

	static bool Exists(string name)
	{
		// show answers with text starting "error" when no object has that name, so any other
		// answer counts as present.
		return !Show(name).StartsWith("error");
	}

	[Fact]
	public void LaunchLoadsThePrefsShowsTheMainMenuAndAnAd()
	{
		// A returning player with 1234 coins, the second tiger unlocked and music off.
		Launch(() => { UserPrefs.totalCoins = 1234; UserPrefs.vehicleUnlockArray[1] = true; UserPrefs.isMusic = false; });
		string state = Play.Run("state");
		Assert.Contains("scene=MenuScene state=MAINMENU", state);
		Assert.Contains("coins=1234", state);
		// One ad is shown on the main menu at launch while ads are not removed.
		Assert.Contains("adsShown=1", state);
		Assert.True(Exists("MainMenu(Clone)"));
		// Music muted by the setting, effects on.
		Assert.StartsWith("SoundManager: active=True audio(mute=True playing=True volume=0.5) audio(mute=False", Show("SoundManager"));

		// Coins spent and a level bought survive a restart; with ads removed the first menu shows none.
		Play.Run("send btn_Evolve OnClick btn_Evolve", "send btn_AttackPurchase BtnOnClick");
		// The attack upgrade costs 100, so 1234 becomes 1134 and AttackBarCounter becomes 2. Only
		// isIgnoreAds is set here, so the coins and the level seen after the restart must have
		// been saved by the menu itself.
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save();
		Play.Restart();
		Assert.Contains("coins=1134", Play.Run("state"));
		Assert.Contains("adsShown=0", Play.Run("state"));
		Assert.Equal(2, UserPrefs.AttackBarCounter);
		Assert.True(UserPrefs.vehicleUnlockArray[1]);
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void MainMenuButtonsAndTheTweetDialogue()
	{
		Launch();
		// Back returns to the state recorded as previous, here the main menu.
		Assert.Contains("state=STORE previous=MAINMENU", Play.Run("send btn_Store OnClick btn_Store", "state"));
		Assert.Contains("state=MAINMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.Contains("state=EVOLVEMENU", Play.Run("send btn_Evolve OnClick btn_Evolve", "state"));
		Assert.Contains("state=MAINMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.Contains("state=FAMILYMENU", Play.Run("send btn_Family OnClick btn_Family", "state"));
		Assert.Contains("state=MAINMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.Contains("nothing to restore", Play.Run("send btn_Restore OnClick btn_Restore"));
		// btn_Pack requests the family pack. The default unpaid answer leaves supportAnimal1
		// false.
		Assert.Contains(FamilyPack + " answered unpaid", Play.Run("send btn_Pack OnClick btn_Pack"));
		Assert.False(UserPrefs.supportAnimal1);
		Assert.Contains("OpenURL: market://", Play.Run("send btn_MoreGames OnClick btn_MoreGames"));
		Assert.Contains("OpenURL: http://www.twitter.com/", Play.Run("send btn_Twitter BtnOnClick"));

		// The tweet dialogue locks the menu's buttons until it is cancelled or posted.
		Play.Run("open TwitterDialogue", "wait 0.2");
		// While the dialogue is open, the menu's buttons report interactable=False. The
		// btn_Twitter check after posting shows they come back even when the post fails.
		Assert.Contains("interactable=False", Show("btn_Play"));
		Assert.Contains("interactable=False", Show("btn_Pack"));
		Play.Run("send btnCancelTweet BtnOnClick");
		Assert.Contains("interactable=True", Show("btn_Play"));
		Assert.Contains("TwitterDialogue: active=False", Show("TwitterDialogue"));
		string post = Play.Run("open TwitterDialogue", "send btnPostTweet BtnOnClick");
		Assert.Contains("Twitter stand-in: not signed in, post refused", post);
		Assert.Contains("TwitterDialogue: active=False", Show("TwitterDialogue"));
		Assert.Contains("interactable=True", Show("btn_Twitter"));

		// Play leads to the tiger selection menu, not straight into gameplay.
		Assert.Contains("state=PLAYERSELECTIONMENU", Play.Run("send btn_Play OnClick btn_Play", "state"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void PlayerSelectionShowsStatsUnlocksAndPlays()
	{
		// 6000 coins is enough for the second tiger at 5000. After it, 1000 is left, too little
		// for the third.
		Launch(() => UserPrefs.totalCoins = 6000);
		Play.Run("send btn_Play OnClick btn_Play", "wait 0.2");
		Assert.Contains("text=\"Unlocked\"", Show("lbl_WolfPrice"));
		// click selects a tiger by its object name, and the choice is stored as playerID in the
		// prefs at once.
		Play.Run("click Tiger_2", "wait 0.2");
		Assert.Contains("playerID=1", Play.Run("state"));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("playerID"));
		Assert.Contains("text=\"5000\"", Show("lbl_WolfPrice"));
		Assert.Contains("sprite=SiberianTiger", Show("WolfName"));
		Assert.Contains("text=\"" + Constants.wolfDescription[1] + "\"", Show("lbl_WolfDescription"));
		Assert.Contains("group-alpha=1", Show("lock_SelectionMenu"));
		// The bars show the second tiger's stats: health is filled through bar 8 and attack
		// through bar 6, and the next bars are disabled.
		Assert.Contains("sprite=bar-filled", Show("HealthBarPanel/WolfHealthbar_8"));
		Assert.Contains("sprite=disable", Show("HealthBarPanel/WolfHealthbar_9"));
		Assert.Contains("sprite=bar-filled", Show("AttackBarPanel/WolfAttackbar_6"));
		Assert.Contains("sprite=disable", Show("AttackBarPanel/WolfAttackbar_7"));

		// Play on a locked tiger: the message once, however often it is tapped.
		Play.Run("send btn_Play BtnOnClick", "send btn_Play BtnOnClick");
		// However many taps, only one locked-player message object exists.
		Assert.Single(GameObject.FindGameObjectsWithTag("LockedPlayerMessage"));
		Assert.Contains("state=PLAYERSELECTIONMENU", Play.Run("close LockedPlayerMessage(Clone)", "state"));

		Play.Run("send btn_Unlock BtnOnClick");
		// 6000 − 5000 = 1000; the unlock is saved under vehicleUnlockArray1 and the unlock button
		// fades out.
		Assert.Contains("coins=1000", Play.Run("state"));
		Assert.Contains("text=\"Unlocked\"", Show("lbl_WolfPrice"));
		Assert.Contains("text=\"1000\"", Show("lbl_CoinsSelectionMenu"));
		Assert.Contains("group-alpha=0", Show("btn_Unlock"));
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("vehicleUnlockArray1"));

		// Too few coins for the third: a coin pack is offered, unpaid, nothing changes.
		Play.Run("click Tiger_3", "wait 0.2", "send btn_Unlock BtnOnClick");
		// Selecting the locked third tiger still sets playerID=2. Unlocking it with 1000 coins
		// only asks billing for a coin pack.
		Assert.Contains("coins=1000 playerID=2", Play.Run("state"));
		Assert.False(UserPrefs.vehicleUnlockArray[2]);

		Assert.Contains("state=STORE", Play.Run("send btn_Store BtnOnClick", "state"));
		Assert.Contains("state=PLAYERSELECTIONMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.Contains("state=MAINMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		// Back from the main menu, the now unlocked second tiger can be played, which loads the
		// gameplay scene.
		Play.Run("send btn_Play OnClick btn_Play", "wait 0.2", "click Tiger_2", "wait 0.2", "send btn_Play BtnOnClick", "wait 1");
		Assert.Contains("scene=env_t-rex_02 state=GAMEPLAY", Play.Run("state"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void EvolveMenuUpgradesUntilTheCoinsRunOut()
	{
		// Health at level 3 is priced 300 and attack at level 1 is priced 100, so a price is level
		// × 100.
		Launch(() => { UserPrefs.totalCoins = 900; UserPrefs.HealthBarCounter = 3; });
		Play.Run("send btn_Evolve OnClick btn_Evolve");
		Assert.Contains("text=\"900\"", Show("lbl_CoinsEvolveMenu"));
		Assert.Contains("text=\"100\"", Show("lbl_AttackPrice"));
		Assert.Contains("text=\"300\"", Show("lbl_HealthPrice"));
		Assert.Contains("sprite=bar-fill", Show("HealthBarPanel/Healthbar_3"));
		Play.Run("send btn_AttackPurchase BtnOnClick", "send btn_HealthPurchase BtnOnClick");
		// 900 − 100 − 300 = 500. Each purchase raises its price by 100 and lights one more bar.
		Assert.Contains("text=\"500\"", Show("lbl_CoinsEvolveMenu"));
		Assert.Contains("text=\"200\"", Show("lbl_AttackPrice"));
		Assert.Contains("text=\"400\"", Show("lbl_HealthPrice"));
		Assert.Contains("sprite=bar-fill", Show("AttackBarPanel/Attackbar_2"));
		Assert.Contains("sprite=bar-fill", Show("HealthBarPanel/Healthbar_4"));
		Assert.Equal(4, PreviewLabs.PlayerPrefs.GetInt("HealthBarCounter"));
		Assert.Contains("played=UPGRADESOUND", Show("SoundManager"));

		// 500 coins, health at 400: one more, then 100 left against 500 → the 2500 pack, unpaid.
		Play.Run("send btn_HealthPurchase BtnOnClick", "send btn_HealthPurchase BtnOnClick");
		// Health 4→5 costs 400, leaving 100. The next level costs 500, a shortfall of 400, so the
		// smallest pack, 2500, is requested and the counter stays at 5.
		string state = Play.Run("state");
		Assert.Contains("coins=100", state);
		Assert.Equal(new[] { Pack + "2500" }, Purchases());
		Assert.Equal(5, UserPrefs.HealthBarCounter);

		Assert.Contains("state=STORE previous=EVOLVEMENU", Play.Run("send btn_Store BtnOnClick", "state"));
		Assert.Contains("state=EVOLVEMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.Contains("state=MAINMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.True(Exists("MainMenu(Clone)"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void FamilyMenuUnlocksAndUpgradesMemberTwo()
	{
		Launch(() => UserPrefs.totalCoins = 6000);
		Play.Run("send btn_Family OnClick btn_Family");
		// Member 2 costs 5000 to unlock, and its bar panel stays hidden until then.
		Assert.Contains("text=\"5000\"", Show("lbl_Member2Price"));
		Assert.Contains("active=False", Show("Member2BarPanel"));

		// Member 1 only through the family pack: unpaid, it stays locked.
		Assert.Contains(FamilyPack + " answered unpaid", Play.Run("send btn_Member1Purchase BtnOnClick"));
		Assert.False(UserPrefs.supportAnimal1);

		Play.Run("send btn_Member2Purchase BtnOnClick");
		// 6000 − 5000 = 1000. Unlocking sets the level to 1, so the next upgrade costs 1 × 500.
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("supportAnimal2"));
		Assert.Contains("text=\"1000\"", Show("lbl_CoinsFamilyMenu"));
		Assert.Contains("text=\"500\"", Show("lbl_Member2Price"));
		Assert.Contains("sprite=bar-fill", Show("Member2BarPanel/Member2Bar_1"));
		Assert.Contains("active=False", Show("lbl_Member2UnlockDescription"));
		Play.Run("send btn_Member2Purchase BtnOnClick");
		// 1000 − 500 = 500; at level 2 the price becomes 1000.
		Assert.Contains("text=\"500\"", Show("lbl_CoinsFamilyMenu"));
		Assert.Contains("text=\"1000\"", Show("lbl_Member2Price"));
		Assert.Contains("sprite=bar-fill", Show("Member2BarPanel/Member2Bar_2"));

		// 500 against 1000: the 2500 pack, unpaid.
		Play.Run("send btn_Member2Purchase BtnOnClick");
		// 500 against a price of 1000: the 2500 pack is requested and the coins and the level stay
		// as they were.
		Assert.Contains("coins=500", Play.Run("state"));
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("Family2Counter"));
		Assert.Equal(Pack + "2500", Purchases().Last());

		Assert.Contains("state=STORE previous=FAMILYMENU", Play.Run("send btn_Store BtnOnClick", "state"));
		Assert.Contains("state=FAMILYMENU", Play.Run("send btn_Back BtnOnClick", "state"));
		// These menu methods are sent through the member-2 button's object; the state moves to
		// LEVELSETTINGS and then back to MAINMENU, which closes the family menu.
		Assert.Contains("state=LEVELSETTINGS", Play.Run("send btn_Member2Purchase ShowSettingMenu", "state"));
		Assert.Contains("state=MAINMENU", Play.Run("send btn_Member2Purchase UpdateMenu", "state"));
		Assert.False(Exists("FamilyMenu(Clone)"));
		Assert.True(Exists("MainMenu(Clone)"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void StoreOffersThePacksUnpaidAndGoesBack()
	{
		Launch(() => UserPrefs.totalCoins = 300);
		Play.Run("send btn_Store OnClick btn_Store");
		Assert.Contains("text=\"300\"", Show("lbl_CoinsStoreMenu"));
		Assert.Contains("active=True", Show("sprite_PurchaseAddRemove"));
		// Five packs and remove-ads are requested in button order. Each is answered unpaid, giving
		// six "result: False" lines and no change to the coins or the ads.
		string log = Play.Run("send btn_Package1 BtnOnClick", "send btn_Package2 BtnOnClick", "send btn_Package3 BtnOnClick", "send btn_Package4 BtnOnClick", "send btn_Package5 BtnOnClick", "send removAds BtnOnClick");
		Assert.Equal(new[] { "2500", "8000", "11000", "23500", "40000" }.Select(n => Pack + n).Concat(new[] { "" }), Purchases());
		Assert.Equal(6, log.Split('\n').Count(l => l.Contains("result: False")));
		Assert.Contains("coins=300", Play.Run("state"));
		Assert.False(UserPrefs.isIgnoreAds);
		Assert.Contains("text=\"300\"", Show("lbl_CoinsStoreMenu"));
		Assert.Contains("state=MAINMENU previous=STORE", Play.Run("send btn_Back BtnOnClick", "state"));
		Assert.False(Exists("StoreMenu(Clone)"));
		Assert.True(Exists("MainMenu(Clone)"));

		// Ads already removed: no remove-ads offer.
		Launch(() => UserPrefs.isIgnoreAds = true);
		Play.Run("send btn_Store OnClick btn_Store");
		// The remove-ads offer's sprite is hidden once isIgnoreAds is saved.
		Assert.Contains("active=False", Show("sprite_PurchaseAddRemove"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void PaidFamilyPackUnlocksBothMembersAndLeavesTheFamilyMenu()
	{
		Launch();
		// From here on billing answers paid. The family pack then unlocks both members, removes
		// ads, closes the family menu and hides btn_Pack.
		Billing.AnswerPaidForTest(true);
		Play.Run("send btn_Family OnClick btn_Family", "send btn_Member1Purchase BtnOnClick");
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("supportAnimal1"));
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("supportAnimal2"));
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds"));
		Assert.Contains("state=MAINMENU", Play.Run("state"));
		Assert.False(Exists("FamilyMenu(Clone)"));
		Assert.Contains("btn_Pack: active=False", Show("btn_Pack"));
		Assert.Contains("Shop::IAP::Success", Analytics.Events);
		Assert.Empty(Play.Exceptions());
	}

	[Theory]
	[InlineData("btn_Package1", 2500)]
	[InlineData("btn_Package2", 8000)]
	[InlineData("btn_Package3", 11000)]
	[InlineData("btn_Package4", 23500)]
	[InlineData("btn_Package5", 40000)]
	[InlineData("removAds", 0)]
	public void PaidPackAddsItsCoinsAndRemovesAds(string button, int coins)
	{
		// Every paid pack also removes ads, including remove-ads alone at 0 coins. For example,
		// package 2 gives 100 + 8000 = 8100 in the state, the label and the stored prefs.
		Launch(() => UserPrefs.totalCoins = 100);
		Billing.AnswerPaidForTest(true);
		Play.Run("send btn_Store OnClick btn_Store", "send " + button + " BtnOnClick");
		Assert.Contains("coins=" + (100 + coins), Play.Run("state"));
		Assert.Contains("text=\"" + (100 + coins) + "\"", Show("lbl_CoinsStoreMenu"));
		Assert.Contains("active=False", Show("sprite_PurchaseAddRemove"));
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds"));
		Assert.Equal(100 + coins, PreviewLabs.PlayerPrefs.GetInt("totalCoins"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void RatePromptStarsOpenTheStorePage()
	{
		// The prompt's own stars (RateUsContoller): 4 filled, the empty ones hidden, then the store page.
		Launch();
		// A fresh launch has not rated, so the third completion becomes the prompt.
		Assert.Contains("state=RATEUS", RateUsPrompt());
		// star4 fills stars 1 to 4 and hides the fifth and the matching empty stars. About half a
		// second later the store page opens, isRatesUS is set and the prompt closes.
		Play.Run("send star4 BtnOnClick");
		Assert.Contains("active=True", Show("FilledStars/Image4"));
		Assert.Contains("active=False", Show("FilledStars/Image5"));
		Assert.Contains("active=False", Show("EmptyStars/Image4"));
		Assert.Contains("OpenURL: market://details", Play.Run("wait 0.6"));
		Assert.True(UserPrefs.isRatesUS);
		Assert.False(Exists("RateUs(Clone)"));
		Assert.Contains("state=LEVELCOMPLETE", Play.Run("state"));

		// Yes → LevelLike; Later → back, not rated; Never → rated and saved, with no store page and no Rate event.
		Launch();
		RateUsPrompt();
		// Yes swaps the prompt for LevelLike on a background. Later closes it and leaves isRatesUS
		// false, so the prompt can appear again.
		Play.Run("send btn_Yes BtnOnClick");
		Assert.False(Exists("RateUs(Clone)"));
		Assert.True(Exists("Background(Clone)"));
		Assert.Contains("state=LEVELCOMPLETE", Play.Run("send btn_Later BtnOnClick", "state"));
		Assert.False(Exists("LevelLike(Clone)"));
		Assert.False(UserPrefs.isRatesUS);
		Launch();
		RateUsPrompt();
		// Never marks the player as rated and saves it, without opening the store page.
		string never = Play.Run("send btn_Yes BtnOnClick", "send btn_Never BtnOnClick");
		Assert.DoesNotContain("OpenURL", never);
		Assert.DoesNotContain("RateUS::Rate", never);
		Assert.False(Exists("LevelLike(Clone)"));
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("isRatesUS"));
		// A new session, 3 stars: Image1..3 lit, then the store page, saved.
		Launch();
		RateUsPrompt();
		// btn_Star3 lights StarsPanel images up to 3; about 0.7 seconds later the store page opens
		// and the rating is saved.
		Play.Run("send btn_Yes BtnOnClick", "send btn_Star3 BtnOnClick");
		Assert.Contains("on=True", Show("StarsPanel/Image3"));
		Assert.Contains("on=False", Show("StarsPanel/Image4"));
		Assert.Contains("OpenURL: market://details", Play.Run("wait 0.7"));
		Assert.False(Exists("LevelLike(Clone)"));
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("isRatesUS"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void PopupsShowAndClose()
	{
		Launch();
		// The thank-you popup opens over a background, and Close removes both.
		Play.Run("send GameManager ChangeState THANKYOU");
		Assert.True(Exists("LevelThankyou(Clone)"));
		Assert.True(Exists("Background(Clone)"));
		Play.Run("send btn_Close BtnOnClick", "wait 0.1");
		Assert.False(Exists("LevelThankyou(Clone)"));
		Assert.False(Exists("Background(Clone)"));
		Play.Run("send GameManager ChangeState REWARDMENU");
		// OK on the reward menu quits the application.
		Assert.Contains("Application.Quit", Play.Run("send btnOk OnClick"));
		Assert.False(Exists("RewardMenu(Clone)"));

		// The gameplay popups, loaded as ExperienceManager loads them.
		Variables.animalUnlock = true;
		// The unlock popup takes its text from unlockedAnimal (2 gives Lion) and clears
		// animalUnlock once shown.
		Variables.unlockedAnimal = 2;
		UnityEngine.Object.Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
		Assert.Contains("text=\"You have unlocked Lion\"", Play.Run("wait 0.1", "show lbl_Desc"));
		Assert.False(Variables.animalUnlock);
		Play.Run("send btn_Ok BtnOnClick");
		Assert.False(Exists("LevelAnimalUnlock(Clone)"));
		// LevelComplete fades in: it is partly visible at 0.5 s, fully visible by 1.5 s and gone
		// by 3.6 s.
		UnityEngine.Object.Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
		Play.Run("wait 0.5");
		float alpha = GameObject.FindWithTag("LevelComplete").GetComponent<CanvasGroup>().alpha;
		Assert.InRange(alpha, 0.1f, 0.99f);
		Play.Run("wait 1");
		Assert.True(GameObject.FindWithTag("LevelComplete").GetComponent<CanvasGroup>().alpha >= 1f);
		Play.Run("wait 2.1");
		Assert.Null(GameObject.FindWithTag("LevelComplete"));

		Play.Run("open LoadingMenu");
		Assert.Contains("text=\"Any Purchase will remove ads\"", Show("lbl_Ad"));
		// The tip is one of the tips other than the last.
		Assert.Contains(Constants.tips.Take(Constants.tips.Length - 1), t => Show("lbl_Tip").Contains(t));

		// Ads removed and the family member unlocked: no ad label, and never the first tip.
		Launch(() => { UserPrefs.isIgnoreAds = true; UserPrefs.supportAnimal1 = true; });
		// With ads removed, the ad label and its background are hidden. With supportAnimal1
		// unlocked, tips[0] is not chosen.
		Play.Run("open LoadingMenu");
		Assert.Contains("LabelBG: active=False", Show("LabelBG"));
		Assert.Contains("text=\"\"", Show("lbl_Ad"));
		Assert.DoesNotContain(Constants.tips[0], Show("lbl_Tip"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void SoundFollowsTheSettingsAndMusicDucksWhileRunning()
	{
		// Music off, sound on: the tweet dialogue's cancel unmutes the sound only.
		Launch(() => UserPrefs.isMusic = false);
		// With music off, cancelling the dialogue plays the click and leaves the music muted while
		// the effects play.
		Play.Run("open TwitterDialogue", "send btnCancelTweet BtnOnClick");
		Assert.StartsWith("SoundManager: active=True audio(mute=True playing=True volume=0.5) audio(mute=False", Show("SoundManager"));
		Assert.Contains("played=BUTTONCLICKSOUND", Show("SoundManager"));

		// Music on: paused → music muted, resumed → back; running ducks it, idle brings it back.
		Launch();
		Play.EnterGameplay();
		// resumeGame leaves the tutorial's pause, and three seconds of full forward push keep the
		// player running.
		Play.Run("send TutorialController resumeGame", "stick 0 1", "wait 3");
		// Music sits at 0.2 while running and returns to 0.4 when idle. Reset pauses the game and
		// mutes the music, and resume unmutes it.
		Assert.Contains("audio(mute=False playing=True volume=0.2", Show("SoundManager"));
		Assert.Contains("played=RUNNING", Show("SoundManager"));
		Play.Run("stick 0 0", "wait 3");
		Assert.Contains("audio(mute=False playing=True volume=0.4", Show("SoundManager"));
		Play.Run("send Manager OnResetClick", "wait 0.2");
		Assert.Contains("audio(mute=True playing=True", Show("SoundManager"));
		Play.Run("send btn_Resume BtnOnClick", "wait 0.2");
		Assert.StartsWith("SoundManager: active=True audio(mute=False", Show("SoundManager"));
		Assert.Empty(Play.Exceptions());
	}

	[Fact]
	public void EverySoundStatePlaysItsClip()
	{
		Launch();
		SoundManager sound = SoundManager.Instance;
		AudioSource[] sources = sound.GetComponents<AudioSource>();
		foreach (GameManager.SoundState s in Enum.GetValues(typeof(GameManager.SoundState)))
		{
			// lastSound is cleared before each state so only that change's clip is seen. A state
			// plays its own clip unless it is NONE or its name contains MUTE.
			sound.lastSound = "";
			GameManager.Instance.ChangeState(s);
			bool clip = !s.ToString().Contains("MUTE") && s != GameManager.SoundState.NONE;
			Assert.Equal(clip ? s.ToString() : "", sound.lastSound);
		}
		// After the mutes and unmutes in enum order: everything on again, the running sound stopped.
		Assert.All(sources, a => Assert.False(a.mute));
		// The third source is the running sound, and it ends the sweep stopped.
		Assert.False(sources[2].isPlaying);
		// With isSound false, UNMUTESOUND keeps the second source muted.
		UserPrefs.isSound = false;
		GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
		Assert.True(sources[1].mute);
	}

	[Fact]
	public void PriceIsLevelTimesIncrementAndLevelsStopAtTen()
	{
		// Prices are level × 100: attack 9 → 900, energy 10 → 1000, health 6 → 600. A level of 10
		// hides the buy button.
		Launch(() => { UserPrefs.totalCoins = 10000; UserPrefs.AttackBarCounter = 9; UserPrefs.EnergyBarCounter = 10; UserPrefs.HealthBarCounter = 6; });
		Play.Run("send btn_Evolve OnClick btn_Evolve");
		Assert.Contains("text=\"900\"", Show("lbl_AttackPrice"));
		Assert.Contains("text=\"1000\"", Show("lbl_EnergyPrice"));
		Assert.Contains("text=\"600\"", Show("lbl_HealthPrice"));
		Assert.Contains("active=False", Show("btn_EnergyPurchase"));
		// 10000 − 900 = 9100. Attack reaches 10, so its button hides and bar 10 lights.
		Play.Run("send btn_AttackPurchase BtnOnClick");
		Assert.Contains("active=False", Show("btn_AttackPurchase"));
		Assert.Contains("sprite=bar-fill", Show("AttackBarPanel/Attackbar_10"));
		Assert.Contains("coins=9100", Play.Run("state"));
		Assert.Equal(10, PreviewLabs.PlayerPrefs.GetInt("AttackBarCounter"));

		// Family member 2: level × FamilyUpgradePrice, the button gone at 10.
		Launch(() => { UserPrefs.totalCoins = 10000; UserPrefs.supportAnimal2 = true; UserPrefs.Family2Counter = 8; });
		Play.Run("send btn_Family OnClick btn_Family");
		// Member 2 at level 8 costs 8 × 500 = 4000, then 4500 at level 9. 10000 − 4000 − 4500 =
		// 1500, and level 10 hides the button.
		Assert.Contains("text=\"4000\"", Show("lbl_Member2Price"));
		Play.Run("send btn_Member2Purchase BtnOnClick");
		Assert.Contains("text=\"4500\"", Show("lbl_Member2Price"));
		Play.Run("send btn_Member2Purchase BtnOnClick");
		Assert.Contains("coins=1500", Play.Run("state"));
		Assert.Contains("active=False", Show("btn_Member2Purchase"));
		Assert.Contains("sprite=bar-fill", Show("Member2BarPanel/Member2Bar_10"));
		Assert.Equal(10, PreviewLabs.PlayerPrefs.GetInt("Family2Counter"));
		Assert.Empty(Play.Exceptions());
	}

	[Theory]
	[InlineData(10000, 9999, "2500")]
	[InlineData(10000, 7500, "2500")]
	[InlineData(10000, 7499, "8000")]
	[InlineData(10000, 1000, "11000")]
	[InlineData(30000, 7000, "23500")]
	[InlineData(40000, 0, "40000")]
	[InlineData(40001, 0, null)]
	public void TheSmallestCoinPackCoveringTheShortfallIsOffered(int price, int coins, string pack)
	{
		// playerID 2 opens the selection menu on the third tiger, whose price each case sets.
		Launch(() => { UserPrefs.totalCoins = coins; UserPrefs.playerID = 2; });
		// Packs hold 2500, 8000, 11000, 23500 and 40000 coins, and the smallest one at least as
		// large as price − coins is offered. For example, 10000 − 7500 = 2500 takes 2500, 10000 −
		// 7499 = 2501 takes 8000, and 40001 is more than any pack, so nothing is requested.
		Constants.wolfPrices[2] = price;
		Play.Run("send btn_Play OnClick btn_Play", "wait 0.2", "send btn_Unlock BtnOnClick");
		Assert.Equal(pack == null ? new string[0] : new[] { Pack + pack }, Purchases());
		Assert.Contains("coins=" + coins, Play.Run("state"));
		Assert.False(UserPrefs.vehicleUnlockArray[2]);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheThirdLevelCompleteBecomesTheRatePromptOnceUnlessRated(bool rated)
	{
		Launch(() => UserPrefs.isRatesUS = rated);
		// A rated player never gets the prompt. An unrated one gets it once, and after No the next
		// third completion stays LEVELCOMPLETE.
		Assert.Contains(rated ? "state=LEVELCOMPLETE" : "state=RATEUS", RateUsPrompt());
		Assert.Equal(!rated, Exists("RateUs(Clone)"));
		if (!rated)
			Assert.Contains("state=LEVELCOMPLETE", Play.Run("send btn_No BtnOnClick", "state"));
		Assert.Contains("state=LEVELCOMPLETE", RateUsPrompt());
		Assert.False(Exists("RateUs(Clone)"));
	}
}
