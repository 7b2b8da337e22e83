/// <summary>
/// Game values shared by the scripts. Prices and camera values are rewritten at run time, so
/// they are plain static fields. Arrays of three are indexed by UserPrefs.playerID.
/// </summary>
public static class Constants
{
	// Evolve: each level costs level * PriceIncrement (level 3 at 300, level 4 at 400).
	public static int PriceIncrement = 100;
	public static int AttackAddPrice = 100;
	public static int EnergyAddPrice = 100;
	public static int HealthAddPrice = 100;

	// Family: member 2 is unlocked with coins, then each upgrade costs level * FamilyUpgradePrice.
	public static int Family2UnlockPrice = 5000;
	public static int FamilyUpgradePrice = 500;

	// Buy-more-stealth menu.
	public static int stealthPrice = 1000;
	public static int stealthReward = 3;

	// Tutorial challenge.
	public static bool ChallengeState = false;
	public static int ChallengeReward = 100;

	// Coin pack bought last (1 to 5).
	public static int currentPackageCoins = 0;

	// Tigers, by playerID.
	public static string[] wolfName = { "BengalTiger", "SiberianTiger", "WhiteTiger" };
	public static string[] wolfDescription = {
		"The Bengal tiger: a quick hunter of the jungle.",
		"The Siberian tiger: the biggest of all, strong in the cold.",
		"The white tiger: rare, fierce and the hardest to beat."
	};
	public static int[] wolfPrices = { 0, 5000, 10000 };
	public static int[] wolfAttack = { 5, 6, 7 };
	// Health bars shown (1 to 10) and the divisor of the damage taken.
	public static int[] wolfHealth = { 6, 8, 10 };

	// Tips on the loading screen. The first is skipped once the family member is unlocked and
	// TipLoader never picks the last.
	public static string[] tips = {
		"Unlock your family in the Family menu: they follow you and fight at your side.",
		"Use stealth to sneak up on your prey: animals do not see you while it lasts.",
		"Drink at the water and sleep at your den to get your strength back.",
		"The charge attack takes down every animal around you at once."
	};

	// Seconds per level, by [episode - 1, level - 1].
	public static float[,] timePerLevel = {
		{ 90f, 100f, 110f, 120f, 130f },
		{ 100f, 110f, 120f, 130f, 140f },
		{ 110f, 120f, 130f, 140f, 150f }
	};

	public static int totalQuests = 20;
	public static int currentQuestCount = 0;

	// Prey speeds, raised with the experience level.
	public static float updatedHareSpeed = 2f;
	public static float updatedRatSpeed = 1.5f;
	public static float updatedSheepSpeed = 1.5f;

	// Set from SmoothFollow.Start.
	public static float cameraDistance = 9.3f;
	public static float cameraHeight = 8.3f;

	// Lowered animal health and attack when true.
	public static bool isType1Killable = true;
	public static bool isType2Killable = true;
	public static bool isType3Killable = true;

	// True while a menu covers gameplay: animals hold back and health does not regenerate.
	public static bool isMenuAvailable = false;

	// First-time analytics events (and the first move advances the tutorial).
	public static bool PlayFirstTime = false;
	public static bool MoveFirstTime = false;
	public static bool AttackFirstTime = false;

	public static bool neverrateus = false;
	public static bool isDiggingDone = false;
}
