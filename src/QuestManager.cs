/*
 * Tracks a chain of hunting quests, each a list of prey IDs that must all be killed, and reacts
 * when one is finished. Start fills every list, points the current quest at its list and places
 * carrion and bosses for it. Each kill reported to updateQuest removes a matching ID and, once
 * none are left, awards experience, coins and sound, then advances the quest index. The quest
 * index lives in the static ExperienceManager.currentQuest and the remaining count in
 * Constants.currentQuestCount, so the quest panel, compass arrow and radar are refreshed from here
 * after each change. Past the last quest the chain wraps to zero and the lists are reloaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestManager : MonoBehaviour {

	/// <summary>
	/// One list of prey IDs per quest index, sized by Constants.totalQuests; loadQuest fills the
	/// lists and kills remove entries from them.
	/// </summary>
	public List<int>[] questInfo = new List<int>[Constants.totalQuests];
	/// <summary>
	/// Points at the same list object as questInfo[currentQuest] rather than a copy, so a Remove
	/// here also shrinks the stored quest list.
	/// </summary>
	private List<int> selectedQuest;
	public GameObject originalWolfCage;
	public GameObject bigWolfCage;
	public GameObject roboticWolfCage;
	private GameObject carrionSpawnLocations;
	private GameObject mate;
	private Transform bossSpawnPosition;
	private ArrowController arrow;

	// Use this for initialization
	void Start () {
		arrow = GameObject.FindGameObjectWithTag("CompassArrow").GetComponent<ArrowController>();
		for (int i = 0; i < questInfo.Length; i++) {
			questInfo[i] = new List<int>();
			// Lists are filled once per scene load and again when the chain wraps, so a kill
			// removes its ID from this session's copy only.
			loadQuest(i);
		}

		// Must run after the loop above, because it reads the count of the already filled list for
		// the current quest.
		setQuestCount();
		mate = GameObject.FindGameObjectWithTag("Mate");
		bossSpawnPosition = GameObject.Find("BossSpawnPosition").transform;
		carrionSpawnLocations = GameObject.Find("CarrionSpawnLocations");

		// Quests 7 and 11 get carrion when the scene loads mid-quest, as well as when updateQuest
		// advances into them.
		if(ExperienceManager.currentQuest == 7 || ExperienceManager.currentQuest == 11) {
			spawnCarrion();
		}

		// Places a boss on load too, so a saved game resumed at quest 9 or 14 still has one.
		spawnBossIfQuest();
		// The hint arrow is set 0.1 seconds after Start by a delayed call instead of directly.
		Invoke("setHintArrow",0.1f); 
	}
	
	/// <summary>
	/// Appends the IDs for one quest index without clearing first, so callers pass a fresh list
	/// (Start) or clear it beforehand (resetGameQuests). An index with no case gets nothing, and
	/// its empty list gives a count of 0.
	/// </summary>
	void loadQuest(int questNumber) {

		switch(questNumber) {

			case 0:
				questInfo[0].Add(21);
				break;

			case 1:
				questInfo[1].Add(8);
				break;

			case 2:
				questInfo[2].Add(4);
				break;

			case 3:
				questInfo[3].Add(19);
				break;

			case 4:
				questInfo[4].Add(12); 
				break;

			case 5:
				questInfo[5].Add(17);//goat
				questInfo[5].Add(11);//buffalo
				break;

			case 6:
				questInfo[6].Add(21);//Diplodocus
				questInfo[6].Add(4);//Deer
				break;

			case 7:
				questInfo[7].Add(5);//bear
				break;

			case 8:
				questInfo[8].Add(14);//sheep
				questInfo[8].Add(8);//wolf
				break;

			case 9:
				questInfo[9].Add(8);//wolf
				break;

			case 10:
				questInfo[10].Add(13); //elephant
				break;

			case 11:
				questInfo[11].Add(7); //rhino
				break;

			case 12:
				questInfo[12].Add(21);//Diplodocus
				questInfo[12].Add(12);//stag
				break;

			case 13:
				questInfo[13].Add(16);//zebra
				break;

			case 14:
				questInfo[14].Add(13);//elephant
				questInfo[14].Add(14);//sheep
				break;

			case 15:
				questInfo[15].Add(5);//bear
				questInfo[15].Add(12);//stag
				break;

			case 16:
				questInfo[16].Add(7);//rhino
				break;

			case 17:
				questInfo[17].Add(21);//Diplodocus
				questInfo[17].Add(17);//goat
				break;

			case 18:
				questInfo[18].Add(19);//sabertooth
				questInfo[18].Add(11);//buffalo
				break;

			case 19:
				questInfo[19].Add(16);//zebra
				questInfo[19].Add(14);//sheep
				break;
		}
	}

	/// <summary>
	/// A kill counts only if its ID is still in the current quest's list; any kill then falls
	/// through to the completion check. Quest 5, for example, starts with two IDs, so two matching
	/// kills bring the count from 2 to 0 and trigger the completion block.
	/// </summary>
	public void updateQuest(int preyID) {

		QuestUIListener uiList = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

		if (selectedQuest.Contains(preyID)) {

			Constants.currentQuestCount--;
			setQuestUI(preyID);
			// Only the first matching entry is removed. The break right after Remove is required,
			// since continuing a foreach over a list that has just changed throws.
			foreach(int e in selectedQuest) {
				
				if (e.Equals(preyID)) {
					
					selectedQuest.Remove(e);
					// The arrow is re-aimed at the remaining targets; at zero this is skipped,
					// because the arrow is set to the next quest's list further down.
					if(Constants.currentQuestCount > 0) {
						arrow.EnableHintArrow(questInfo[ExperienceManager.currentQuest]);	
					}
					break;
				}
			}
		}
		if (Constants.currentQuestCount <= 0) {

			if(ExperienceManager.currentQuest == 0) {
				GAManager.Instance.LogDesignEvent("Tutorial::Quest1::KillMouse");
			}
			var eventHandlerMain = GameObject.FindGameObjectWithTag("Manager").GetComponent<EventHandler>();
			// If a charge attack is running, the description panel is shown through
			// showQuestUIPanel four seconds later instead of at once.
			if(!eventHandlerMain.IsChargeAttackInProgress) {
				uiList.ShowDescriptionPanel();
			}
			else {
				Invoke("showQuestUIPanel",4f);
		    }
			
			GameManager.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND); 

			// Experience grows with the quest index: finishing index 4 gives 20 × 5 = 100.
			int exp = 20 * (ExperienceManager.currentQuest + 1);
			this.GetComponent<ExperienceManager>().saveExp(exp);
			// The index is raised before spawnBossIfQuest, so the boss appears when the player
			// enters quest 9 or 14, not when they finish it.
			ExperienceManager.currentQuest = ExperienceManager.currentQuest + 1;
			spawnBossIfQuest();
			// From quest index 2 on, the mate is shown until mating is done, and the radar gets a
			// fresh scan window so it finds the newly active mate.
			if (ExperienceManager.currentQuest >= 2 && !UserPrefs.isMatingDone && mate != null) {
				mate.gameObject.SetActive(true);
				GameObject.FindGameObjectWithTag("Manager").GetComponent<MateManager>().setLockIconFalse();
				GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
			}
			else if(mate != null)
				mate.gameObject.SetActive(false);

			uiList.SendMessage("BlinkQuestPanel");           
			// Logs with the new index, so finishing index 0 is logged as Quest1::Complete.
			if(ExperienceManager.currentQuest > 0)
                GAManager.Instance.LogDesignEvent("Tutorial::Quest"+ExperienceManager.currentQuest+"::Complete");
			
			UserPrefs.totalCoins += 10;
			UserPrefs.Save();

			// This wrap must come before questInfo is indexed below, because an index equal to
			// totalQuests lies outside the array.
			if (ExperienceManager.currentQuest >= Constants.totalQuests){
				resetGameQuests();
			} 

			if(ExperienceManager.currentQuest == 7 || ExperienceManager.currentQuest == 11) {
				spawnCarrion();
			}
			else
				destroyCarrions();

			arrow.EnableHintArrow(questInfo[ExperienceManager.currentQuest]);	
			// The quest is saved and loaded before setQuestCount re-points selectedQuest and the
			// count at the new quest's list. The UI counters are reset only after that.
			GetComponent<ExperienceManager>().saveQuest();
			GetComponent<ExperienceManager>().loadQuest();
			setQuestCount(); 
			uiList.setCountsToDefaults(); 
			uiList.setUIComponents(); 
		}
			
	}

	/// <summary>
	/// Old carrion is removed first so repeated calls don't stack copies. One carrion is placed at
	/// each of the first three children of CarrionSpawnLocations, which must have at least three.
	/// </summary>
	void spawnCarrion() {

		destroyCarrions();
		
		for(int i = 0; i < 3; i++) {
			Transform carrionSpawnLocation = carrionSpawnLocations.transform.GetChild(i);
			GameObject clone = (GameObject) Instantiate(Resources.Load("Carrion"), carrionSpawnLocation.transform.position, Quaternion.identity);
		}
	}

	//Defines map level quests
	public void setQuestCount() {

		// Sets the shared remaining count and the list that updateQuest removes from to the
		// current quest's list.
		List<int> questTarget = questInfo[ExperienceManager.currentQuest];
		Constants.currentQuestCount = questTarget.Count;
		selectedQuest = questTarget;
	}

	/// <summary>
	/// Starts a new round at quest 0 and counts finished rounds in UserPrefs.questIterations before
	/// saving.
	/// </summary>
	void resetGameQuests() {
		ExperienceManager.currentQuest = 0;
		UserPrefs.questIterations = UserPrefs.questIterations + 1;	
		// The kills of the round emptied the lists; the new round starts from full ones.
		for (int i = 0; i < questInfo.Length; i++) {
			questInfo[i].Clear();
			loadQuest(i);
		}
		QuestUIListener uiList = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();
		GetComponent<ExperienceManager>().saveQuest();
		GetComponent<ExperienceManager>().loadQuest();
		setQuestCount();
		uiList.setCountsToDefaults();
		uiList.setUIComponents();
		UserPrefs.Save();
	}

	/// <summary>
	/// Quest 9 and quest 14 each place a boss prefab from Resources at BossSpawnPosition; other
	/// indices place none.
	/// </summary>
	void spawnBossIfQuest() 
	{
	
		if(ExperienceManager.currentQuest == 9) {

				GameObject clone = (GameObject) Instantiate(Resources.Load("Boss/MightyBear"), bossSpawnPosition.transform.position, Quaternion.identity);
		}

		if(ExperienceManager.currentQuest == 14) {
				GameObject clone = (GameObject) Instantiate(Resources.Load("Boss/MightyVelociraptor"), bossSpawnPosition.transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// Removes every object tagged DeadAnimal, the tag the radar also scans for carrion blips.
	/// </summary>
	void destroyCarrions()
	{
		GameObject[] carrions= GameObject.FindGameObjectsWithTag("DeadAnimal");
		if(carrions.Length > 0)
		{
			foreach(GameObject o in carrions) {
					GameObject.Destroy(o.transform.gameObject); 
			}
		}	

	}

	/// <summary>
	/// Adds one to the panel counter that matches the killed prey ID and then redraws the panel. An
	/// ID with no branch changes no counter but still causes a redraw.
	/// </summary>
	private void setQuestUI(int killedPrey) {

		QuestUIListener uiList = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

		if (killedPrey.Equals(5)) {
			uiList.bearCount += 1;
		} else if (killedPrey.Equals(7)) {
			uiList.rhinoCount += 1;
		} else if (killedPrey.Equals(21)) {
			uiList.diplodocusCount += 1;
		} else if (killedPrey.Equals(8)) {
			uiList.wolfCount += 1;
		} else if (killedPrey.Equals(9)) {
			uiList.lionCount += 1;
		} else if (killedPrey.Equals(10)) {
			uiList.lionessCount += 1;
		} else if (killedPrey.Equals(11)) {
			uiList.buffaloCount += 1;
		} else if (killedPrey.Equals(4)) {
			uiList.deerCount += 1;
		} else if (killedPrey.Equals(12)) {
			uiList.stagCount += 1;
		} else if (killedPrey.Equals(15)) {
			uiList.hareCount += 1;
		} else if (killedPrey.Equals(14)) {
			uiList.sheepCount += 1;
		} else if (killedPrey.Equals(16)) {
			uiList.zebraCount += 1;
		} else if (killedPrey.Equals(22)) {
			uiList.dinoCount += 1;
		} else if (killedPrey.Equals(6)) {
			uiList.foxCount += 1;
		} else if (killedPrey.Equals("Stegosaurus")) {
			uiList.stegosaurusCount += 1;
		} else if (killedPrey.Equals(19)) {
			uiList.sabertoothCount += 1;
		} else if (killedPrey.Equals(17)) {
			uiList.goatCount += 1;
		} else if (killedPrey.Equals("Compsognathus")) {
			uiList.compsognathusCount += 1;
		} else if (killedPrey.Equals("Parasaurolophus")) {
			uiList.parasaurolophusCount += 1;
		} else if (killedPrey.Equals("Velociraptor")) {
			uiList.velociraptorCount += 1;
		} else if (killedPrey.Equals("Diplodocus")) {
			uiList.diplodocusCount += 1;
		} else if (killedPrey.Equals(13)) {
			uiList.elephantCount += 1;
		}

		uiList.setUIComponents();
	}

	/// <summary>
	/// Called by name through Invoke, four seconds after a quest completes during a charge attack.
	/// </summary>
	private void showQuestUIPanel() 
	{

			QuestUIListener uiList = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();
			uiList.ShowDescriptionPanel();
	}

	/// <summary>
	/// Called by name through Invoke from Start, aiming the compass at the targets of the current
	/// quest.
	/// </summary>
	private void setHintArrow() {
		arrow.EnableHintArrow(questInfo[ExperienceManager.currentQuest]);	
	}
}
