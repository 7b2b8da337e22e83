/*
 * Keeps the player's settings and progress in public static fields that other scripts read and
 * change directly, and copies them to and from the PreviewLabs PlayerPrefs store. Load replaces
 * every field with its stored value. When a key is missing, Load falls back on a default equal to
 * that field's initializer, so a first run with no saved data ends with the same values as before
 * Load. Changes to the fields stay in memory until Save writes them back and calls Flush, and
 * calling Load before that throws them away. Load and Save must use the same key string for each
 * field, or that field saves but never loads.
 */
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The player's saved settings and progress. Load reads each field from PlayerPrefs under the
/// field's own name (array items as name + index), Save writes them all and flushes.
/// </summary>
public static class UserPrefs
{
	public static int totalCoins = 0;
	public static int coinsCollected = 0;
	public static bool isCoinsPurchsed = false;
	public static bool isIgnoreAds = false;
	public static bool isRatesUS = false;
	public static bool isAmazonBuild = false;

	public static bool isMusic = true;
	public static bool isSound = true;
	// 2 = joystick, 1 = accelerometer.
	public static int accelerometerFactor = 2;
	public static int currentCameraControl = 0;

	public static int currentEpisode = 1;
	public static int currentLevel = 1;
	public static int currentVehicle = 0;
	public static bool openDoor = false;
	public static bool closeDoor = false;

	// The tiger chosen in the selection menu; the first one is unlocked from the start.
	public static int playerID = 0;
	/// <summary>
	/// The array's length decides how many keys Load and Save use. With three items the keys are
	/// vehicleUnlockArray0, vehicleUnlockArray1 and vehicleUnlockArray2. Making the array longer
	/// adds keys that older saved data lacks, so the new items load as false.
	/// </summary>
	public static bool[] vehicleUnlockArray = { true, false, false };

	// Evolve levels start at 1, as EvolveMenuListener.Reset sets them; prices are level * PriceIncrement.
	public static int AttackBarCounter = 1;
	public static int EnergyBarCounter = 1;
	public static int HealthBarCounter = 1;

	public static bool supportAnimal1 = false;
	public static bool supportAnimal2 = false;
	public static int Family1Counter = 0;
	public static int Family2Counter = 0;
	public static bool isMatingDone = false;

	public static int stealthCounter = 3;
	public static int questIterations = 0;

	public static bool tutorialDone = false;
	public static int tutorialLevel = 0;
	public static int tutorialLevelCheck = 0;

	// Analytics flags: the first detection and the first kill are logged once.
	public static bool didDetect = false;
	public static bool didKill = false;

	public static void Load ()
	{
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);
		coinsCollected = PlayerPrefs.GetInt ("coinsCollected", 0);
		// The key strings keep the fields' own spelling, isCoinsPurchsed included. Renaming a key
		// loses whatever was saved under the old one.
		isCoinsPurchsed = PlayerPrefs.GetBool ("isCoinsPurchsed", false);
		isIgnoreAds = PlayerPrefs.GetBool ("isIgnoreAds", false);
		isRatesUS = PlayerPrefs.GetBool ("isRatesUS", false);
		isAmazonBuild = PlayerPrefs.GetBool ("isAmazonBuild", false);

		isMusic = PlayerPrefs.GetBool ("isMusic", true);
		isSound = PlayerPrefs.GetBool ("isSound", true);
		accelerometerFactor = PlayerPrefs.GetInt ("accelerometerFactor", 2);
		currentCameraControl = PlayerPrefs.GetInt ("currentCameraControl", 0);

		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 1);
		currentVehicle = PlayerPrefs.GetInt ("currentVehicle", 0);
		openDoor = PlayerPrefs.GetBool ("openDoor", false);
		closeDoor = PlayerPrefs.GetBool ("closeDoor", false);

		playerID = PlayerPrefs.GetInt ("playerID", 0);
		for (int i = 0; i < vehicleUnlockArray.Length; i++) {
			// The default i == 0 gives true for index 0 and false for indexes 1 and 2, the same as
			// the array's initializer, so item 0 is unlocked even when nothing was saved.
			vehicleUnlockArray [i] = PlayerPrefs.GetBool ("vehicleUnlockArray" + i, i == 0);
		}

		AttackBarCounter = PlayerPrefs.GetInt ("AttackBarCounter", 1);
		EnergyBarCounter = PlayerPrefs.GetInt ("EnergyBarCounter", 1);
		HealthBarCounter = PlayerPrefs.GetInt ("HealthBarCounter", 1);

		supportAnimal1 = PlayerPrefs.GetBool ("supportAnimal1", false);
		supportAnimal2 = PlayerPrefs.GetBool ("supportAnimal2", false);
		Family1Counter = PlayerPrefs.GetInt ("Family1Counter", 0);
		Family2Counter = PlayerPrefs.GetInt ("Family2Counter", 0);
		isMatingDone = PlayerPrefs.GetBool ("isMatingDone", false);

		stealthCounter = PlayerPrefs.GetInt ("stealthCounter", 3);
		questIterations = PlayerPrefs.GetInt ("questIterations", 0);

		tutorialDone = PlayerPrefs.GetBool ("tutorialDone", false);
		tutorialLevel = PlayerPrefs.GetInt ("tutorialLevel", 0);
		tutorialLevelCheck = PlayerPrefs.GetInt ("tutorialLevelCheck", 0);

		didDetect = PlayerPrefs.GetBool ("didDetect", false);
		didKill = PlayerPrefs.GetBool ("didKill", false);
	}

	/// <summary>
	/// Writes every field, not only the ones that changed. One call from any script therefore also
	/// stores whatever else has changed in memory since the last Save.
	/// </summary>
	public static void Save ()
	{
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		PlayerPrefs.SetInt ("coinsCollected", coinsCollected);
		PlayerPrefs.SetBool ("isCoinsPurchsed", isCoinsPurchsed);
		PlayerPrefs.SetBool ("isIgnoreAds", isIgnoreAds);
		PlayerPrefs.SetBool ("isRatesUS", isRatesUS);
		PlayerPrefs.SetBool ("isAmazonBuild", isAmazonBuild);

		PlayerPrefs.SetBool ("isMusic", isMusic);
		PlayerPrefs.SetBool ("isSound", isSound);
		PlayerPrefs.SetInt ("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetInt ("currentCameraControl", currentCameraControl);

		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("currentLevel", currentLevel);
		PlayerPrefs.SetInt ("currentVehicle", currentVehicle);
		PlayerPrefs.SetBool ("openDoor", openDoor);
		PlayerPrefs.SetBool ("closeDoor", closeDoor);

		PlayerPrefs.SetInt ("playerID", playerID);
		// Uses the same key pattern as the loop in Load. The two loops must agree on the array's
		// length and on the name prefix.
		for (int i = 0; i < vehicleUnlockArray.Length; i++) {
			PlayerPrefs.SetBool ("vehicleUnlockArray" + i, vehicleUnlockArray [i]);
		}

		PlayerPrefs.SetInt ("AttackBarCounter", AttackBarCounter);
		PlayerPrefs.SetInt ("EnergyBarCounter", EnergyBarCounter);
		PlayerPrefs.SetInt ("HealthBarCounter", HealthBarCounter);

		PlayerPrefs.SetBool ("supportAnimal1", supportAnimal1);
		PlayerPrefs.SetBool ("supportAnimal2", supportAnimal2);
		PlayerPrefs.SetInt ("Family1Counter", Family1Counter);
		PlayerPrefs.SetInt ("Family2Counter", Family2Counter);
		PlayerPrefs.SetBool ("isMatingDone", isMatingDone);

		PlayerPrefs.SetInt ("stealthCounter", stealthCounter);
		PlayerPrefs.SetInt ("questIterations", questIterations);

		PlayerPrefs.SetBool ("tutorialDone", tutorialDone);
		PlayerPrefs.SetInt ("tutorialLevel", tutorialLevel);
		PlayerPrefs.SetInt ("tutorialLevelCheck", tutorialLevelCheck);

		PlayerPrefs.SetBool ("didDetect", didDetect);
		PlayerPrefs.SetBool ("didKill", didKill);

		// Flush comes after all the Set calls, so a single write stores the whole set of values
		// together.
		PlayerPrefs.Flush ();
	}
}
