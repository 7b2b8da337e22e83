/// <summary>
/// Run-time flags shared between the gameplay scripts.
/// </summary>
public static class Variables
{
	public static bool isStealth = false;
	public static bool isAttackBuff = false;
	public static bool isAttackCage = false;
	public static bool isChargeReady = false;
	public static int totalAttackHits = 0;
	// Time of the last hit on the player.
	public static float hitTime = 0f;
	// Level-animal-unlock message: shown once when animalUnlock is set, naming unlockedAnimal.
	public static bool animalUnlock = false;
	public static int unlockedAnimal = 0;
}
