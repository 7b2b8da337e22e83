/*
 * Keeps the player's experience level and in-level points, saves them through the PlayerPrefs
 * alias, and triggers level-up feedback. Start builds a twenty-entry threshold table, then either
 * seeds and saves a fresh profile or restores the saved one, and reports the fill ratio to the
 * event handler. saveExp takes each gain, scales it, loops through as many level-ups as the gain
 * covers and saves after every step. Start must run before saveExp, since saveExp depends on the
 * references and table it sets up.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ExperienceManager : MonoBehaviour {
	#region private member variables
	EventHandler eventHandler;
	AnimalUnlockManger unlockManager;
	GameObject player;
	GameObject mate;
	GameObject levelUpEffect;
	Text levelNumber;
	/// <summary>
	/// expLookupTable[n] is the points needed to leave level n, so valid indexes run from 0 to
	/// totalExpLevels - 1.
	/// </summary>
	int [] expLookupTable;
	int totalExpLevels;
	#endregion

	#region public static member variables
	public static float currentExpPoints;
	public static float remainingExpPoints;
	public static float expNeeded;
	public static float totalExpEarned;
	public static int currentExpLevel = 0;
	public static bool gameStarted;
	public static int currentQuest;
	#endregion

	#region private methods
	void Start() {
		eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
		unlockManager = GameObject.FindWithTag("Manager").GetComponent<AnimalUnlockManger>();
		levelUpEffect = (GameObject) Resources.Load("Effects/LevelUpEffect");
		player = GameObject.FindWithTag("Player");
		totalExpLevels = 20;
		expLookupTable = new int [totalExpLevels];
		expLookupTable[0] = 10; expLookupTable[1] = 32; expLookupTable[2] = 64;expLookupTable[3] = 105; expLookupTable[4] = 154;
		expLookupTable[5] = 210; expLookupTable[6] = 273; expLookupTable[7] = 342; expLookupTable[8] = 418; expLookupTable[9] = 501;
		expLookupTable[10] = 589; expLookupTable[11] = 683; expLookupTable[12] = 783; expLookupTable[13] = 888; expLookupTable[14] = 998;
		expLookupTable[15] = 1114; expLookupTable[16] = 1235; expLookupTable[17] = 1361; expLookupTable[18] = 1492; expLookupTable [19] = 1628;

		// A false gameStarted flag marks a first run; the defaults are written and flushed at once
		// so the next launch takes the restore branch.
		if (PlayerPrefs.GetBool("gameStarted") == false) {
			gameStarted = true;
			currentExpLevel = 0;
			currentExpPoints = 0;
			remainingExpPoints = 0;
			expNeeded = expLookupTable [0];
			totalExpEarned = 0;
			eventHandler.expGain (currentExpPoints / expNeeded, currentExpLevel);

			PlayerPrefs.SetBool ("gameStarted", gameStarted);
			PlayerPrefs.SetInt ("currentExpLevel", currentExpLevel);
			PlayerPrefs.SetFloat ("currentExpPoints", currentExpPoints);
			PlayerPrefs.SetFloat ("remainingExpPoints", remainingExpPoints);
			PlayerPrefs.SetFloat ("expNeeded", expNeeded);
			PlayerPrefs.SetFloat ("totalExpEarned", totalExpEarned);
			PlayerPrefs.SetInt ("currentQuest", currentQuest);
			PlayerPrefs.Flush ();
		} else {
			currentExpLevel = PlayerPrefs.GetInt ("currentExpLevel");
			currentExpPoints = PlayerPrefs.GetFloat ("currentExpPoints");
			remainingExpPoints = PlayerPrefs.GetFloat ("remainingExpPoints");
			expNeeded = PlayerPrefs.GetFloat ("expNeeded");
			totalExpEarned = PlayerPrefs.GetFloat ("totalExpEarned");
			// The second argument is the fallback, so with no stored key currentQuest keeps its
			// current value.
			currentQuest = PlayerPrefs.GetInt ("currentQuest", currentQuest);
			eventHandler.expGain (currentExpPoints / expNeeded, currentExpLevel);
			// Prey speeds grow by 0.05 per level: at level 10 the hare gets 2 + 10/20 = 2.5 and
			// the rat and sheep 2.0, the same formula saveExp applies on each level-up.
			Constants.updatedHareSpeed = 2f + ((float) currentExpLevel) / 20;
			Constants.updatedRatSpeed = 1.5f + ((float) currentExpLevel) / 20;
			Constants.updatedSheepSpeed = 1.5f + ((float) currentExpLevel) / 20;
		}

		mate = GameObject.FindGameObjectWithTag ("Mate");
	}
		
	/// <summary>
	/// An open quest description gets the unlock menu queued on it as menu 2; otherwise the unlock
	/// prefab is spawned directly.
	/// </summary>
	void showUnlockSprite() {
		if(GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive) {
			GameObject.FindGameObjectWithTag ("QuestDescription").GetComponent <InstantiatePendingMenu> ().Unlock_menu = true;
			GameObject.FindGameObjectWithTag ("QuestDescription").GetComponent <InstantiatePendingMenu> ().Menu_Num = 2;
		}
		else {
			GameObject pref = (GameObject) Instantiate(Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
		}
	}
	#endregion

	#region public mathods
	/// <summary>
	/// Gains are multiplied by questIterations + 1, so 10 points with questIterations 2 add 30;
	/// nothing is added once the level cap is reached.
	/// </summary>
	public void saveExp(int expPoints) {
		if(currentExpLevel < totalExpLevels) {
			currentExpPoints += expPoints * (UserPrefs.questIterations+1);
			totalExpEarned += expPoints * (UserPrefs.questIterations+1);
				
			// Each pass consumes one threshold: from level 0 with a scaled gain of 45, the first
			// pass reaches level 1 with 35 carried, the second reaches level 2 with 3 left (35 -
			// 32), and the third falls through to the save-and-break path.
			while(true) {
				if(currentExpLevel < totalExpLevels && currentExpPoints - expNeeded >= 0) {
					currentExpLevel++;
                   
					SingeltonBase<GAManager>.Instance.LogDesignEvent ("LevelNumber:: " + currentExpLevel);
					Constants.updatedRatSpeed = 1.5f + ((float) currentExpLevel) / 20;
					Constants.updatedHareSpeed = 2f + ((float) currentExpLevel) / 20;
					Constants.updatedSheepSpeed = 1.5f + ((float) currentExpLevel) / 20;
					
					// Same deferral as showUnlockSprite, but the level-complete menu is queued as
					// menu 3.
					if(GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive) {
						GameObject.FindGameObjectWithTag ("QuestDescription").GetComponent <InstantiatePendingMenu> ().Unlock_menu = true;
						GameObject.FindGameObjectWithTag ("QuestDescription").GetComponent <InstantiatePendingMenu> ().Menu_Num = 3;
					}
					else {
						Instantiate(Resources.Load ("uGUIMenus/LevelComplete"));
					}
					Instantiate(levelUpEffect, player.transform.position, Quaternion.identity);
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
					remainingExpPoints = currentExpPoints - expNeeded;
					currentExpPoints = 0;
					currentExpPoints += remainingExpPoints;

					// At the cap there is no next threshold, so points and needed are both set to
					// 1, giving a full bar ratio; the loop guard and the outer check then stop
					// further gains.
					if(currentExpLevel < totalExpLevels) {
						expNeeded = expLookupTable [currentExpLevel];
					}
					else {
						currentExpPoints = 1;
						expNeeded = 1;
					}
					PlayerPrefs.SetInt ("currentExpLevel", currentExpLevel);
					PlayerPrefs.SetFloat ("currentExpPoints", currentExpPoints);
					PlayerPrefs.SetFloat ("remainingExpPoints", remainingExpPoints);
					PlayerPrefs.SetFloat ("expNeeded", expNeeded);
					PlayerPrefs.SetFloat ("totalExpEarned", totalExpEarned);
					PlayerPrefs.Flush ();
					eventHandler.setFullStatsOnLevelUp();

					continue;
				}
				// Reached when no further level-up applies; the bar gets the filled fraction of
				// the current threshold, e.g. 3 / 64 at level 2.
				eventHandler.expGain(currentExpPoints/expNeeded, currentExpLevel);
				
				PlayerPrefs.SetInt("currentExpLevel", currentExpLevel);
				PlayerPrefs.SetFloat("currentExpPoints", currentExpPoints);
				PlayerPrefs.SetFloat("remainingExpPoints", remainingExpPoints);
				PlayerPrefs.SetFloat("expNeeded", expNeeded);
				PlayerPrefs.SetFloat("totalExpEarned", totalExpEarned);
				PlayerPrefs.Flush();
				
				break;
			}
		}
	}
	public void saveQuest() {
		PlayerPrefs.SetInt("currentQuest", currentQuest);
		PlayerPrefs.Flush();
	}
	public void loadQuest() {
		currentQuest = PlayerPrefs.GetInt("currentQuest", currentQuest);
	}
	#endregion
}
