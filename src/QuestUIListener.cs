/*
 * Drives the quest HUD and its matching quest-detail panel. Start loads the quest through
 * ExperienceManager, fills the quest number and reward labels from ExperienceManager.currentQuest,
 * and calls setUIComponents, which picks the target sprites, "count / 1" labels and detail texts
 * for quests 0 through 19. The public count fields are read only when setUIComponents runs.
 * setCountsToDefaults zeroes most of them and rewrites the reward and number labels.
 * BlinkQuestPanel starts a five-second flash of this object's CanvasGroup, driven from LateUpdate
 * through chained Invoke calls. Show/HideDescriptionPanel toggle the detail panel and the
 * IsQuestDescriptionAlive flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUIListener : MonoBehaviour {

	/// <summary>
	/// Target slots on the HUD panel. Each Image carries the CanvasGroup that Start caches into
	/// panel_1 to panel_3 to show or hide the slot.
	/// </summary>
	public Image image_1;
	public Image image_2;
	public Image image_3;

	public Text lbl_1;
	public Text lbl_2;
	public Text lbl_3;
	public Text lbl_reward;

    /// <summary>
    /// Mirror of the HUD slots on the quest-detail panel. Every setUIComponents case writes both
    /// sets, so the two panels stay in step.
    /// </summary>
    public Image qdimage_1;
    public Image qdimage_2;
    public Image qdimage_3;

    public Text qdlbl_1;
    public Text qdlbl_2;
    public Text qdlbl_3;
    public Text qdlbl_reward;




    /// <summary>
    /// Must carry both a CanvasGroup and an Animator with a "goHide" bool, because
    /// Show/HideDescriptionPanel fetch both.
    /// </summary>
    public GameObject questDetail;
	public GameObject panel_nextQuest;
	public Text lbl_nextQuest;
	public Text lbl_questNumber;
	public Text lbl_specialQuest;
	public CanvasGroup panel_specialQuest;

    public GameObject qdpanel_nextQuest;
    public Text qdlbl_nextQuest;
    public Text qdlbl_questNumber;
    public Text qdlbl_specialQuest;
    public CanvasGroup qdpanel_specialQuest;

    private CanvasGroup panel_1;
	private CanvasGroup panel_2;
	private CanvasGroup panel_3;

    private CanvasGroup qdpanel_1;
    private CanvasGroup qdpanel_2;
    private CanvasGroup qdpanel_3;

    /// <summary>
    /// Sprite keys passed to references.GetSprite. They stay null until getspritetextures runs in
    /// Start.
    /// </summary>
    private string lion;
	private string lioness;
	private string bear;
	private string buffalo;
	private string zebra;
	private string rhino;
	private string elephant;
	private string fox;
	private string wildcat;
	private string deer;
	private string snake;
	private string wolf;
	private string stag;
	private string sheep;
	private string goat;
	private string hare;
	private string rat;

	private string deadDeer;

	private string compsognathus;
	private string diplodocus;
	private string parasaurolophus;
	private string sabertooth;
	private string stegosaurus;
	private string velociraptor;

	/// <summary>
	/// Public progress counters that setUIComponents turns into "count / 1" labels at call time.
	/// setCountsToDefaults zeroes most of them.
	/// </summary>
	public int ratCount;
	public int hareCount;

	public int compsognathusCount, diplodocusCount, parasaurolophusCount, sabertoothCount, stegosaurusCount, velociraptorCount, anacondaCount;
	public int wildCatCount, foxCount, deerCount=0, wolfCount, stagCount, sheepCount, goatCount;
	public int lionCount, lionessCount, bearCount, zebraCount, buffaloCount, rhinoCount, elephantCount;

	public int dinoCount;
	public int mightyBearCount;
	public int mightyDinoCount;
	public int carrionCount;
	public int beehiveCount;

	/// <summary>
	/// isBlink requests blinking, stopBlink marks that the five-second StopBlinking timer is
	/// already scheduled, and fadeHealth marks that a dim-and-restore cycle is in progress.
	/// </summary>
	private bool isBlink;
    private bool fadeHealth;
    private bool stopBlink;

	private string home;
	private string drink;

	private ReferenceScript references;

    /// <summary>
    /// True between ShowDescriptionPanel and HideDescriptionPanel. The property setter changes the
    /// flag without touching the panel.
    /// </summary>
    private bool isQuestDescriptionAlive=false;
    public bool IsQuestDescriptionAlive { get { return isQuestDescriptionAlive; } set { isQuestDescriptionAlive = value; } }

    // Use this for initialization
    void Start () {
        // With no quest started, the detail panel is hidden 0.01 seconds later. If setUIComponents
        // then takes case 0, its ShowDescriptionPanel runs first inside Start and this delayed
        // call hides the panel again.
        if (ExperienceManager.currentQuest <= 0) {
            Invoke("HideDescriptionPanel", 0.01f);
        }
        references = GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript>();

		isBlink = false;
		fadeHealth = false;
        stopBlink = false;
        isQuestDescriptionAlive = false;
        // Must run before setUIComponents, otherwise every sprite key passed to GetSprite is still
        // null.
        getspritetextures ();

		// loadQuest runs before the labels below are built, so they read
		// ExperienceManager.currentQuest as it stands after this call.
		GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().loadQuest ();
		panel_1 = this.image_1.GetComponent<CanvasGroup> ();
		panel_2 = this.image_2.GetComponent<CanvasGroup> ();
		panel_3 = this.image_3.GetComponent<CanvasGroup> ();
		// Only slot 1 starts visible. Slot 3 and the special-quest group are only ever set to
		// alpha 0 in this class.
		panel_2.alpha = 0;
		panel_3.alpha = 0;
        panel_specialQuest.alpha = 0;

        qdpanel_1 = this.qdimage_1.GetComponent<CanvasGroup>();
        qdpanel_2 = this.qdimage_2.GetComponent<CanvasGroup>();
        qdpanel_3 = this.qdimage_3.GetComponent<CanvasGroup>();
        qdpanel_2.alpha = 0;
        qdpanel_3.alpha = 0;
        qdpanel_specialQuest.alpha = 0;



        // currentQuest is zero-based and the label is one-based, so index 2 reads "Quest: 3 / "
        // followed by Constants.totalQuests.
        int currentQuest = ExperienceManager.currentQuest+1;
		this.lbl_questNumber.GetComponent<Text>().text = "Quest: "+currentQuest + " / " + Constants.totalQuests;

        this.qdlbl_questNumber.GetComponent<Text>().text = "Quest: " + currentQuest + " / " + Constants.totalQuests;


        // XP is 10 per one-based quest number and coins are 25 per one-based quest number, so
        // index 2 gives 30 XP and 75 coins.
        int reward = 10 * (ExperienceManager.currentQuest + 1);
		this.lbl_reward.GetComponent<Text>().text = "Reward:  "+reward+" XP \nCoins:  "+ (25 + (25 * ExperienceManager.currentQuest)).ToString() +" coins";
        this.qdlbl_reward.GetComponent<Text>().text = "Reward:  " + reward + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)).ToString() + " coins";

        setUIComponents ();
	}

	/// <summary>
	/// Fills the sprite-key fields with the fixed names that references.GetSprite looks up. Some
	/// keys differ from their field names, such as hare and rat.
	/// </summary>
	private void getspritetextures(){
		lion = "lion";
		lioness = "lioness";
		bear = "bear";
		buffalo = "buffalo";
		zebra = "zebra";
		rhino = "Rhino";
		elephant = "elephant";
		fox = "fox";
		wildcat ="cat";
		deer = "deer";
		snake = "snake";
		wolf = "wolf";
		goat = "goat";
		stag = "stag";
		hare = "rabbit";
		rat = "mouse";
		sheep = "sheep";
		diplodocus = "diplodocus";
		parasaurolophus= "parasaurolophus";
		sabertooth = "sabertooth";
		stegosaurus = "stegosaurus";
		velociraptor = "velociraptor";
		compsognathus = "compsognathus";
		deadDeer = "dead-deer";

		home = "home";
		drink = "drink";
	}

	/// <summary>
	/// The first blinking frame schedules StopBlinking once, five seconds ahead. While no cycle
	/// runs, the group is dimmed to 0.5, ResetFadeHealth restores it 0.5 s later, and SetFadeHealth
	/// allows the next dim another 0.5 s after that, giving one flash per second. A pending
	/// ResetFadeHealth still fires after StopBlinking, so the panel never stays dimmed.
	/// </summary>
	void LateUpdate(){
		if (isBlink) {
            if (!stopBlink)
            {
                Invoke("StopBlinking", 5f);
                stopBlink = true;
            }
            if (!fadeHealth) {
				GetComponent<CanvasGroup> ().alpha = 0.5f;
				fadeHealth = true;
				Invoke ("ResetFadeHealth", 0.5f);
			}
		}
	}

	/// <summary>
	/// Second half of a blink cycle. fadeHealth stays true for another half second, so LateUpdate
	/// cannot dim again immediately.
	/// </summary>
	void ResetFadeHealth(){
		GetComponent<CanvasGroup> ().alpha = 1;
		Invoke ("SetFadeHealth", 0.5f);
	}

	void SetFadeHealth(){
		fadeHealth = false;
	}


	/// <summary>
	/// Clearing stopBlink lets a later BlinkQuestPanel call schedule a fresh five-second timer.
	/// </summary>
	void StopBlinking(){
		isBlink = false;
        stopBlink = false;
	}

	/// <summary>
	/// Chooses targets by ExperienceManager.currentQuest; an index outside 0 to 19 matches no case
	/// and leaves both panels as they were. Counters are read at call time, so quest 1 with
	/// wolfCount 0 shows "0 / 1", and calling again refreshes the label. Cases that do not set
	/// panel_2 alpha keep whatever an earlier call left.
	/// </summary>
	public void setUIComponents(){
		switch (ExperienceManager.currentQuest) {
		case 0:
            panel_2.alpha = 0.0f;
            qdpanel_2.alpha = 0.0f;
            // Quest 0 is the only case that opens the detail panel from here.
            ShowDescriptionPanel();
            image_1.sprite = references.GetSprite (velociraptor);
			lbl_1.GetComponent<Text>().text = diplodocusCount + " / 1";

            
            qdimage_1.sprite = references.GetSprite(velociraptor);
            qdlbl_1.GetComponent<Text>().text = "Time to fight with Dino";
            break;

		case 1:
			image_1.sprite = references.GetSprite (wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";

            qdimage_1.sprite = references.GetSprite(wolf);
            qdlbl_1.GetComponent<Text>().text = "Show your power to wolf";
            break;
		case 2:
			image_1.sprite = references.GetSprite (deer);
			lbl_1.GetComponent<Text>().text = deerCount + " / 1";


            qdimage_1.sprite = references.GetSprite(deer);
            qdlbl_1.GetComponent<Text>().text = "Lets catch a deer";
            break;
		case 3:
			image_1.sprite = references.GetSprite (sabertooth);
			lbl_1.GetComponent<Text>().text = sabertoothCount + " / 1";


            qdimage_1.sprite = references.GetSprite(sabertooth);
            qdlbl_1.GetComponent<Text>().text = "Fight with Sabertooth";
            break;
		case 4:
			image_1.sprite = references.GetSprite (stag);
			lbl_1.GetComponent<Text>().text = stagCount + " / 1";
			panel_2.alpha = 0.0f;

            qdpanel_2.alpha = 0.0f;
            qdimage_1.sprite = references.GetSprite(stag);
            qdlbl_1.GetComponent<Text>().text = "Catch a stag";

            break;
		case 5:
			image_1.sprite = references.GetSprite (goat);
			lbl_1.GetComponent<Text>().text = goatCount + " / 1";
			// Two-target quest: slot 2 is made visible on both panels and then filled.
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (buffalo);
			lbl_2.GetComponent<Text>().text = buffaloCount + " / 1";


            qdimage_1.sprite = references.GetSprite(goat);
            qdlbl_1.GetComponent<Text>().text = "Hunt a goat";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(buffalo);
            qdlbl_2.GetComponent<Text>().text = "Kill a Buffalo";
            break;
		case 6:
			image_1.sprite = references.GetSprite (velociraptor);
			lbl_1.GetComponent<Text>().text = diplodocusCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (deer);
			lbl_2.GetComponent<Text>().text = deerCount + " / 1";


            qdimage_1.sprite = references.GetSprite(velociraptor);
            qdlbl_1.GetComponent<Text>().text = "Time to Fight with Dino";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(deer);
            qdlbl_2.GetComponent<Text>().text = "Hunt a deer";
            break;
		case 7:
			image_1.sprite = references.GetSprite (bear);
			lbl_1.GetComponent<Text>().text = bearCount + " / 1";
			panel_2.alpha = 0.0f;

            qdpanel_2.alpha = 0.0f;
            qdimage_1.sprite = references.GetSprite(bear);
            qdlbl_1.GetComponent<Text>().text = "Find and Fight with bear";
            break;
		case 8:
			image_1.sprite = references.GetSprite (sheep);
			lbl_1.GetComponent<Text>().text = sheepCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (wolf);
			lbl_2.GetComponent<Text>().text = wolfCount + " / 1";


            qdimage_1.sprite = references.GetSprite(sheep);
            qdlbl_1.GetComponent<Text>().text = "Hunt a sheep";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(wolf);
            qdlbl_2.GetComponent<Text>().text = "Kill a wolf";
            break;
		case 9:
			image_1.sprite = references.GetSprite (wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			panel_2.alpha = 0.0f;

            qdpanel_2.alpha = 0.0f;
            qdimage_1.sprite = references.GetSprite(wolf);
            qdlbl_1.GetComponent<Text>().text = "Catch a wolf";
            break;
		case 10:
			image_1.sprite = references.GetSprite (elephant);
			lbl_1.GetComponent<Text>().text = elephantCount + " / 1";

            qdimage_1.sprite = references.GetSprite(elephant);
            qdlbl_1.GetComponent<Text>().text = "Kill an elephant";
            break;
		case 11:
			image_1.sprite = references.GetSprite (rhino);
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1";

            qdimage_1.sprite = references.GetSprite(rhino);
            qdlbl_1.GetComponent<Text>().text = "Kill a rhino";
            break;
		case 12:
			image_1.sprite = references.GetSprite (velociraptor);
			lbl_1.GetComponent<Text>().text = diplodocusCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (stag);
			lbl_2.GetComponent<Text>().text = stagCount + " / 1";


            qdimage_1.sprite = references.GetSprite(velociraptor);
            qdlbl_1.GetComponent<Text>().text = "Kill a dino";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(stag);
            qdlbl_2.GetComponent<Text>().text = "hunt a Stag";
            break;
		case 13:
			image_1.sprite = references.GetSprite (zebra);
			lbl_1.GetComponent<Text>().text = zebraCount + " / 1";
			panel_2.alpha = 0.0f;

            qdimage_1.sprite = references.GetSprite(zebra);
            qdlbl_1.GetComponent<Text>().text = "Hunt Pony in jungle";
            qdpanel_2.alpha = 0.0f;

            break;
		case 14:
			// From quest 14 on, every case also sets slot 1 visible on both panels.
			panel_1.alpha = 1.0f;
			image_1.sprite = references.GetSprite (elephant);
			lbl_1.GetComponent<Text>().text = elephantCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (sheep);
			lbl_2.GetComponent<Text>().text = sheepCount + " / 1";


            qdpanel_1.alpha = 1.0f;
            qdimage_1.sprite = references.GetSprite(elephant);
            qdlbl_1.GetComponent<Text>().text = "kill an elephant";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(sheep);
            qdlbl_2.GetComponent<Text>().text = "Hunt a Sheep";
            break;
		case 15:
			panel_1.alpha = 1.0f;
			image_1.sprite = references.GetSprite (bear);
			lbl_1.GetComponent<Text>().text = bearCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (stag);
			lbl_2.GetComponent<Text>().text = stagCount + " / 1";

            qdpanel_1.alpha = 1.0f;
            qdimage_1.sprite = references.GetSprite(bear);
            qdlbl_1.GetComponent<Text>().text = "kill a bear";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(stag);
            qdlbl_2.GetComponent<Text>().text = "Hunt a stag";
            break;
		case 16:
			panel_1.alpha = 1.0f;
			image_1.sprite = references.GetSprite (rhino);
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1";
			panel_2.alpha = 0.0f;


            qdpanel_1.alpha = 1.0f;
            qdimage_1.sprite = references.GetSprite(rhino);
            qdlbl_1.GetComponent<Text>().text = "Kill a Rhino";
            qdpanel_2.alpha = 0.0f;
            break;

		case 17:
			panel_1.alpha = 1.0f;
			image_1.sprite = references.GetSprite (velociraptor);
			lbl_1.GetComponent<Text>().text = diplodocusCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (goat);
			lbl_2.GetComponent<Text>().text = goatCount + " / 1";

            qdpanel_1.alpha = 1.0f;
            qdimage_1.sprite = references.GetSprite(velociraptor);
            qdlbl_1.GetComponent<Text>().text = "Kill a dino";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(goat);
            qdlbl_2.GetComponent<Text>().text = "Hunt a Goat";
            break;

		case 18:
			panel_1.alpha = 1.0f;
			image_1.sprite = references.GetSprite (sabertooth);
			lbl_1.GetComponent<Text>().text = sabertoothCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (buffalo);
			lbl_2.GetComponent<Text>().text = buffaloCount + " / 1";


            qdpanel_1.alpha = 1.0f;
            qdimage_1.sprite = references.GetSprite(sabertooth);
            qdlbl_1.GetComponent<Text>().text = "Kill a saber-toothed Cat";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(buffalo);
            qdlbl_2.GetComponent<Text>().text = "Hunt a bufallo";
            break;

		case 19:
			panel_1.alpha = 1.0f;
			image_1.sprite = references.GetSprite (zebra);
			lbl_1.GetComponent<Text>().text = zebraCount + " / 1";
			panel_2.alpha = 1.0f;
			image_2.sprite = references.GetSprite (sheep);
			lbl_2.GetComponent<Text>().text = sheepCount + " / 1";


            qdpanel_1.alpha = 1.0f;
            qdimage_1.sprite = references.GetSprite(zebra);
            qdlbl_1.GetComponent<Text>().text = "Kill zebra";
            qdpanel_2.alpha = 1.0f;
            qdimage_2.sprite = references.GetSprite(sheep);
            qdlbl_2.GetComponent<Text>().text = "Hunt a sheep";

            break;
		}
	}

	/// <summary>
	/// Makes the detail panel visible at once and tells its Animator to leave the hidden state.
	/// </summary>
	public void ShowDescriptionPanel()
	{
		questDetail.GetComponent<CanvasGroup> ().alpha=1;
		questDetail.GetComponent<Animator> ().SetBool("goHide",false);
        isQuestDescriptionAlive = true;
	}

	/// <summary>
	/// Alpha is cut to 0 immediately only at quest 0. For later quests, hiding is left to the
	/// Animator's "goHide" transition.
	/// </summary>
	public void HideDescriptionPanel()
	{
		if (ExperienceManager.currentQuest <= 0) {
			questDetail.GetComponent<CanvasGroup> ().alpha=0;
		}
		questDetail.GetComponent<Animator> ().SetBool("goHide",true);
		isQuestDescriptionAlive = false;
	}

	/// <summary>
	/// A call during a running blink changes nothing, so it does not extend the five seconds.
	/// </summary>
	public void BlinkQuestPanel(){
		if (!isBlink) {
			isBlink = true;
        }
    }

	/// <summary>
	/// Labels reflect ExperienceManager.currentQuest at call time: index 3 gives "Quest: 4", 40 XP
	/// and 100 coins. The target counters are then zeroed, but the slot labels keep their text
	/// until setUIComponents runs again.
	/// </summary>
	public void setCountsToDefaults(){
        int reward = 10 * (ExperienceManager.currentQuest + 1);
        lbl_reward.GetComponent<Text>().text = "Reward:  " + reward + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)).ToString() + " coins";
        qdlbl_reward.GetComponent<Text>().text = "Reward:  " + reward + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)).ToString() + " coins";
        int currentQuest = ExperienceManager.currentQuest + 1;
        lbl_questNumber.GetComponent<Text>().text = "Quest: " + currentQuest + " / " + Constants.totalQuests;
        qdlbl_questNumber.GetComponent<Text>().text = "Quest: " + currentQuest + " / " + Constants.totalQuests;

        ratCount = 0;
		hareCount = 0;
		compsognathusCount = 0;
		diplodocusCount = 0;
		parasaurolophusCount = 0;
		sabertoothCount= 0;
		stegosaurusCount= 0;
		velociraptorCount= 0;
		wildCatCount = 0;
		foxCount = 0;
		deerCount= 0;
		wolfCount= 0;
		stagCount= 0;
		sheepCount= 0;
		goatCount= 0;
		lionCount= 0;
		bearCount= 0;
		zebraCount= 0;
		buffaloCount= 0;
		mightyBearCount = 0;
		mightyDinoCount = 0;
		carrionCount = 0;
		beehiveCount = 0;
		lionessCount = 0;
		rhinoCount = 0;
		elephantCount = 0;

        // Clears the shared digging flag together with the counters.
        Constants.isDiggingDone = false;

        // Schedules ResetText five seconds after the reset.
        Invoke("ResetText",5);
	}

    private void ResetText()
    {
    }
}
