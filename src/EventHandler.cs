/*
 * Drives the player HUD and survival stats each frame: LateUpdate sets movement speed, drains
 * hunger, regenerates or lowers health, refills the charge bar, fires held attacks and shows
 * low-health warnings. Health and energy are stored as raw amounts (playerUpdatedHealth,
 * playerUpdatedEnergy) against maxima (totalHealth, totalEnergy), and the bars show their ratio as
 * returned by updateHealth and updateEnergy. UI buttons call the public handlers for attack,
 * charge attack, eat, drink, stealth and exit, while other code feeds damage through
 * healthDecrease and stat resets through the level-up and sleep methods. Start must run first,
 * since it finds every UI reference by tag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class EventHandler : MonoBehaviour {

	PlayerController playerController;
	PlayerAnimationController playerAnimationController;
	DigHandler digHandler;

	Text levelNumber;
	Text expPercentage;

	Toggle runToggle;
	Image hungerBar;
	Image healthBar;
	Image expBar;
	Image chargeBar;
	CanvasGroup eatPanel;

	static public  GameObject HoneyComb; 

	GameObject player;


	// private variables
	float onHungryHealthDecrement;
	float speedTransitionRate;
	float walkSpeed;
	float runSpeed;
	
	/// <summary>
	/// Target bar fractions from the update methods; newHealthValue is the level the health bar
	/// animates down to after a hit.
	/// </summary>
	float newEnergyValue;
	float newHungerValue;
	float newHealthValue;
	
	float playerBaseHealth;
	float playerUpdatedHealth;
	float healthUpgradeIncrement;
	
	/// <summary>
	/// Maximum health; the health bar shows playerUpdatedHealth / totalHealth.
	/// </summary>
	float totalHealth;
	
	float playerBaseEnergy;
	float playerUpdatedEnergy;
	float energyUpgradeIncrement;
	
	float totalEnergy;
	
	float healthBarReduceSpeed;
	float hungerBarReduceSpeed;
	float chargeBarIncreaseSpeed;
	float attackEnergy;
	float runEnergy;
	
	float healthRegenerateRate;
	float energyRegenerateRate;
	
	float healthRegenerationStartDelay;
	
	float attackTimeStamp;
	float attackInterval;
	bool isRepeatAttack;
	bool isPlayerRun;
	bool isPlayerHit;
	bool isHungry;
	bool isThirsty;
	bool healthSound;
	bool fadeHealth;
	public bool IsChargeAttackInProgress {// avoids two charge attacks at once
		get{ return isChargeAttackInProgress;}
		set{isChargeAttackInProgress = value;}
	}
	bool tutOnce = true;
	GameObject HealthPanel;

	public  Text CoinsWon;
	public CanvasGroup CoinsWonPanel;
	public  Text XPWon;
	public CanvasGroup XPWonPanel;

	GUITexture bloodtexture;

	/// <summary>
	/// The blood flash repeats at most once per timeInterval seconds. timeStamp is static, so it is
	/// shared by every instance and keeps its value across scene loads until Start resets it.
	/// </summary>
	float timeInterval = 3f;
	static float timeStamp;

	GameObject manager;
	CanvasGroup drinkPanel;
	bool isChargeAttackInProgress;
	QuestManager questMgr;
	GameObject pool;

	void Start() {
		HealthPanel = GameObject.FindWithTag("HealthBarPanel");

		player = GameObject.FindWithTag("Player");

		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		playerAnimationController = GameObject.FindWithTag("Player").GetComponent<PlayerAnimationController>();

		expPercentage = GameObject.FindWithTag("ExperiencePercentage").GetComponent<Text>();
		CoinsWon = GameObject.FindWithTag("CoinsWon").GetComponent<Text>();
		XPWon = GameObject.FindWithTag("XPWon").GetComponent<Text>();
		hungerBar = GameObject.FindWithTag("HungerBar").GetComponent<Image>();
		healthBar = GameObject.FindWithTag("HealthBar").GetComponent<Image>();
		expBar = GameObject.FindWithTag("ExperienceBar").GetComponent<Image>();
		chargeBar = GameObject.FindWithTag("ChargeBar").GetComponent<Image>();
		eatPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
		CoinsWonPanel = GameObject.FindWithTag ("CoinsWonPanel").GetComponent<CanvasGroup> ();
		XPWonPanel = GameObject.FindWithTag ("XPWonPanel").GetComponent<CanvasGroup> ();
		digHandler = GameObject.FindGameObjectWithTag ("Manager").GetComponent<DigHandler> ();
		drinkPanel = GameObject.FindWithTag("DrinkButtonPanel").GetComponent<CanvasGroup>();
		manager = GameObject.FindGameObjectWithTag("Manager");
		questMgr = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();

		// assign base values
		playerBaseHealth = 100f;
		healthUpgradeIncrement = 20f; // with each level
		
		playerBaseEnergy = 100f;
		energyUpgradeIncrement = 5f;// with each level
		
		
		// Starting health is 100, plus 10 per health upgrade, plus 20 per experience level: 2
		// upgrades at level 3 give 100 + 20 + 60 = 180. That is also the maximum, so the bar
		// starts full.
		playerUpdatedHealth = playerBaseHealth  + (UserPrefs.HealthBarCounter * 10) + (healthUpgradeIncrement * PlayerPrefs.GetInt ("currentExpLevel"));
		totalHealth = playerUpdatedHealth;
		totalEnergy = playerUpdatedEnergy;

		hideEatPanel ();
		//hide won panel at start
		CoinsWonPanel.alpha = 0;
		XPWonPanel.alpha = 0;

		// assign movement speeds
		speedTransitionRate = 0.1f;
		walkSpeed = 0.02f;
		runSpeed = 0.98f;

		// assign hunger effects
		onHungryHealthDecrement = 0.025f;

		// assign effect multipliers
		attackEnergy = 5f;
		runEnergy = 0.12f;
		
		healthRegenerateRate = 4f;
		energyRegenerateRate = 5f;
		
		healthRegenerationStartDelay = 5f;
		// assign UI bars effect on change speed
		healthBarReduceSpeed = 0.4f;
		// These are per-second rates because they are scaled by Time.deltaTime: a full hunger bar
		// empties in about 286 s, and an empty charge bar refills in about 59 s.
		hungerBarReduceSpeed = 0.0035f;
		chargeBarIncreaseSpeed = 0.017f;

		// assign attack parameters
		attackInterval = 0.8f;
		attackTimeStamp = Time.time;
		
		timeStamp = Time.time;

		fadeHealth = false;
		healthSound = false;
		isPlayerRun = false;
		isPlayerHit = false;
		isHungry = false;
		isThirsty = false;
		Variables.isStealth = false;
		isChargeAttackInProgress = false;
		Variables.isChargeReady = true;
		// The charge attack is available from the start, so the bar begins full.
		chargeBar.fillAmount = 1f;
	}
	
	
	private void setBackground (GUITexture tex)
	{

		bloodtexture = tex;
		StartCoroutine(Fade(2f, 0f, 1f));
		
	}
	
	/// <summary>
	/// Lerps the texture alpha from startLevel to endLevel over duration seconds, advancing t by
	/// deltaTime / duration per step and yielding between steps. With (2, 0, 1) the alpha starts
	/// above 1 and reaches about 0 after one second.
	/// </summary>
	IEnumerator Fade(float startLevel, float endLevel, float duration) {
		float speed = 1.0f/duration;
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
			Color c = bloodtexture.color;
			c.a = Mathf.Lerp(startLevel, endLevel, t);
			bloodtexture.color = c;
			yield return new WaitForSeconds(0f);
		}
	}

	
	/// <summary>
	/// Runs after every Update this frame, so eating, drinking and speed states set there are
	/// already current. Hunger is checked before health so that isHungry drives this frame's health
	/// drain.
	/// </summary>
	void LateUpdate(){
		onCheck();
		hungerCheck();
		energyCheck();
		healthCheck();

		// charge bar
		chargeAttackBar();

		// Attack execution
		if(isRepeatAttack && Time.time > attackTimeStamp + attackInterval) {
			attackTimeStamp = Time.time;
			newEnergyValue = updateEnergy(attackEnergy, false);
			playerController.playerAttack();
			GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
		}


		// At or below 20% health: the blood overlay flashes every 3 s, the warning sound plays at
		// most once per 1.5 s, and the health panel blinks at half alpha.
		if (healthBar.fillAmount <= 0.2f) {
			
			if(Time.time >= timeStamp + timeInterval) {

				// Found by name on each flash, so the scene needs an object named BloodyScreen
				// with a GUITexture.
				GUITexture bTexture = GameObject.Find("BloodyScreen").gameObject.GetComponent<GUITexture>();
				timeStamp = Time.time;
				
				setBackground(bTexture);
			}
			
			if (HealthPanel != null)
			{
				if(!healthSound)
				{
					GameManager.Instance.ChangeState(GameManager.SoundState.PLAYERHEALTHDOWNSOUND);
					healthSound = true;
					Invoke("ResetHealthSound", 1.5f);
				}
				
				// One blink cycle: alpha is 0.5 now, returns to 1 after 0.5 s in ResetFadeHealth,
				// and fadeHealth clears 0.5 s later in SetFadeHealth. A new blink can therefore
				// start at most once per second.
				if(!fadeHealth)
				{
					HealthPanel.GetComponent<CanvasGroup>().alpha = 0.5f;
					fadeHealth = true;
					Invoke("ResetFadeHealth", 0.5f);
				}
			}
		}
		
		
		else
		{
				// Above 20% the warning sound is re-armed and the panel is shown fully.
				healthSound = false;
				HealthPanel.gameObject.GetComponent<CanvasGroup>().alpha = 1;
		}
	}

	void ResetHealthSound()
	{
		healthSound = false;
	}
	public void setPlayerRunStatus(bool runStatus) {
		isPlayerRun = runStatus;
	}


	
	public void SetExtraScore(string str){

		CoinsWonPanel.alpha = 1;
		CoinsWon.text = str.ToString();
		iTween.FadeTo (CoinsWon.gameObject, 1f, 0f);
		// Fades the label in at once and slides it 0.25 up in local space over 3 s. After 3 s,
		// resetExtraScore fades it out, moves it 0.25 back down in 0.1 s and hides the panel.
		iTween.MoveTo (CoinsWon.gameObject, iTween.Hash ("position",new Vector3 (CoinsWon.gameObject.transform.localPosition.x,CoinsWon.gameObject.transform.localPosition.y+0.25f,CoinsWon.gameObject.transform.localPosition.z), "time", 3, "islocal", true));
		Invoke("resetExtraScore",3f);
	}

	void resetExtraScore(){
		iTween.FadeTo (CoinsWon.gameObject, 0f, 1f);
		iTween.MoveTo (CoinsWon.gameObject, iTween.Hash ("position",new Vector3 (CoinsWon.gameObject.transform.localPosition.x,CoinsWon.gameObject.transform.localPosition.y-0.25f,CoinsWon.gameObject.transform.localPosition.z), "time", 0.1f, "islocal", true));
		CoinsWonPanel.alpha = 0;
	}

	/// <summary>
	/// Same show, rise and reset sequence as SetExtraScore, applied to the experience label.
	/// </summary>
	public void SetExtraXP(string str){
		XPWonPanel.alpha = 1;
		XPWon.GetComponent<Text> ().text = str.ToString ();
		iTween.FadeTo (XPWon.gameObject, 1f, 0f);
		iTween.MoveTo (XPWon.gameObject, iTween.Hash ("position",new Vector3 (XPWon.gameObject.transform.localPosition.x,XPWon.gameObject.transform.localPosition.y+0.25f,XPWon.gameObject.transform.localPosition.z), "time", 3, "islocal", true));
		Invoke("resetExtraXP",3f);
		
	}
	
	void resetExtraXP(){
		iTween.FadeTo (XPWon.gameObject, 0f, 1f);
		iTween.MoveTo (XPWon.gameObject, iTween.Hash ("position",new Vector3 (XPWon.gameObject.transform.localPosition.x,XPWon.gameObject.transform.localPosition.y-0.25f,XPWon.gameObject.transform.localPosition.z), "time", 0.1f, "islocal", true));
		XPWonPanel.alpha = 0;
	}
	
	private void ResetFadeHealth()
	{
		HealthPanel.GetComponent<CanvasGroup>().alpha = 1f;
		Invoke("SetFadeHealth", 0.5f);
	}
	
	
	private void SetFadeHealth()
	{
		fadeHealth = false;
	}
	
	private void healthCheck() {
		// Regeneration needs all of these: the bar is not full, no hit is in progress, the player
		// is not hungry, and at least 5 s have passed since Variables.hitTime. It also pauses
		// while Constants.isMenuAvailable is set. Mode 1 returns the ratio before adding deltaTime
		// * 4 health, so the bar lags the stored amount by one frame.
		if(healthBar.fillAmount < 1 && !isPlayerHit && !isHungry && Time.time > Variables.hitTime + healthRegenerationStartDelay) {
			if(!Constants.isMenuAvailable)
				healthBar.fillAmount = updateHealth(0, 1);
				}
		else if(healthBar.fillAmount > 0 && healthBar.fillAmount > newHealthValue && isPlayerHit) {
			healthBar.fillAmount -= Time.deltaTime * healthBarReduceSpeed;
		} else if(healthBar.fillAmount <= 0) {
			playerAnimationController.deathAnimation();
		}

		// Hunger removes a fixed 0.025 health every frame, not scaled by deltaTime, so the loss
		// follows the frame rate: at 60 fps that is 1.5 health per second. This overwrites
		// whatever the branches above set.
		if(isHungry) {
			healthBar.fillAmount = updateHealth(onHungryHealthDecrement, 0);
		}
	}
	
	private void energyCheck() {
	}
	
	private void hungerCheck() {
		// Eating refills hunger to full at once. Otherwise the bar drains, and isHungry turns on
		// only when it reaches 0, which blocks regeneration and starts the hunger drain.
		if(hungerBar.fillAmount < 1 && playerController.getEatStatus()) {
			isHungry = false;
			hungerBar.fillAmount = 1;
		} else if(hungerBar.fillAmount > 0 && !playerController.getEatStatus()) {
			isHungry = false;
			hungerBar.fillAmount -= Time.deltaTime * hungerBarReduceSpeed;
		} else if(hungerBar.fillAmount <= 0) {
			isHungry = true;
		}
	}
	
	private void onCheck() {
		playerController.playerSpeed(walkSpeed, runSpeed, speedTransitionRate);
	}

	/// <summary>
	/// Refills health to the new maximum for the current level. For energy, the level is added to
	/// the increment: 3 energy upgrades at level 2 give 100 + 6 + (5 + 2) = 113.
	/// </summary>
	public void setFullStatsOnLevelUp() {
		playerUpdatedHealth = playerBaseHealth  + (UserPrefs.HealthBarCounter * 10) + (healthUpgradeIncrement * PlayerPrefs.GetInt("currentExpLevel"));
		totalHealth = playerBaseHealth + (UserPrefs.HealthBarCounter * 10) + (healthUpgradeIncrement * PlayerPrefs.GetInt("currentExpLevel")); 
		
		playerUpdatedEnergy = playerBaseEnergy + (UserPrefs.EnergyBarCounter * 2) + (energyUpgradeIncrement + PlayerPrefs.GetInt("currentExpLevel"));
		totalEnergy = playerBaseEnergy + (UserPrefs.EnergyBarCounter * 2) + (energyUpgradeIncrement + PlayerPrefs.GetInt("currentExpLevel"));
	}

	public void setPlayerStatsOnSleep() {
		// After sleep, current and max health are both full, 10 per upgrade as at the start.
		playerUpdatedHealth = playerBaseHealth  + (UserPrefs.HealthBarCounter * 10) + (healthUpgradeIncrement * PlayerPrefs.GetInt("currentExpLevel"));
		totalHealth = playerBaseHealth  + (UserPrefs.HealthBarCounter * 10) + (healthUpgradeIncrement * PlayerPrefs.GetInt("currentExpLevel"));

		// Sleep counts 0.5 energy per upgrade: 3 upgrades at level 2 give 100 + 1.5 + 7 = 108.5.
		playerUpdatedEnergy = playerBaseEnergy + (UserPrefs.EnergyBarCounter *0.5f) + (energyUpgradeIncrement + PlayerPrefs.GetInt("currentExpLevel" ));
		totalEnergy = playerBaseEnergy + (UserPrefs.EnergyBarCounter * 0.5f)+ (energyUpgradeIncrement + PlayerPrefs.GetInt("currentExpLevel"));
		
	}

	public void OnStealthClick() {
		// Tutorial step 3 advances and is saved on the first stealth press, before the stealth
		// logic runs.
		if(UserPrefs.tutorialLevel == 3 && !UserPrefs.tutorialDone){
			UserPrefs.tutorialLevel++;
			UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
			UserPrefs.Save();
			TutorialScript.instance.NextTut();
		}

		// While a BuyMoreStealth object exists, clicks do nothing.
		if(GameObject.FindWithTag("BuyMoreStealth") != null)
			return;

		// With charges left and stealth off, one charge is spent. With charges left but stealth
		// already on, the click is ignored. With none left, the buy-more screen is requested.
		if(UserPrefs.stealthCounter > 0 && !Variables.isStealth) {
			
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().turnStealthOn();
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().decrementStealthCount();
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displatytStealthLabelCount();
		} else if(UserPrefs.stealthCounter <= 0) {
			GAManager.Instance.LogDesignEvent("HUD::BuyMoreStealth");
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYMORESTEALTH);
		}
	}
	
	public void chargeAttackBar() {
		// On the frame the bar reaches 1, the charge becomes ready and the button is shown and
		// clickable again.
		if(chargeBar.fillAmount<1 && !Variables.isChargeReady) { 
			chargeBar.fillAmount += Time.deltaTime * chargeBarIncreaseSpeed;
		} else if(!Variables.isChargeReady) { 
			Variables.isChargeReady = true;
			GameObject.FindWithTag("ChargeAttack").GetComponent<CanvasGroup>().alpha = 1;
			GameObject.FindWithTag("ChargeAttack").GetComponent<CanvasGroup>().interactable = true; 
			GameObject.FindWithTag("ChargeAttack").GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
	}
	
	public void OnChargeAttackBtnClick() {
		// The in-progress flag lasts 4 s and the camera effect lasts 2 s. The bar empties, and the
		// button stays dimmed and disabled until chargeAttackBar refills it.
		if(Variables.isChargeReady) {
			isChargeAttackInProgress = true;
			Invoke("setIsChargeAttackInProgress", 4);
			Variables.isChargeReady = false;
			Variables.totalAttackHits = 0;
			chargeBar.fillAmount = 0;
			GameObject.FindWithTag("ChargeAttack").GetComponent<CanvasGroup>().alpha = 0.5f;
			GameObject.FindWithTag("ChargeAttack").GetComponent<CanvasGroup>().interactable = false; 
			GameObject.FindWithTag("ChargeAttack").GetComponent<CanvasGroup>().blocksRaycasts = false;
			GameObject.FindWithTag("Player").GetComponent<CameraEffectController>().setLerpPermission(true); 
			Invoke("resetCameraPosition", 2);
			newEnergyValue = updateEnergy(attackEnergy, false);
			playerController.playerChargeAttack();
		}
	}
	
	/// <summary>
	/// Ends the camera effect and turns off SmoothFollow on the main camera.
	/// </summary>
	void resetCameraPosition() {
		GameObject.FindWithTag("Player").GetComponent<CameraEffectController>().setLerpPermission(false);
		Camera.main.GetComponent<SmoothFollow>().enabled = false;
	}


	public void showEatPanel(){
		eatPanel.alpha = 1;
		eatPanel.interactable = true;
		eatPanel.blocksRaycasts = true;
	}
	
	public void hideEatPanel(){
		eatPanel.alpha = 0;
		eatPanel.interactable = false;
		eatPanel.blocksRaycasts = false;
	}
	
	public void OnAttackDown(){
		if(UserPrefs.tutorialLevel == 1 && !UserPrefs.tutorialDone){
			UserPrefs.tutorialLevel++;
			UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
			UserPrefs.Save();
			TutorialScript.instance.NextTut();
		}
		// Only sets the flag; LateUpdate fires the attacks until OnAttackUp clears it.
		isRepeatAttack = true;
	}
	
	public void OnAttackUp(){
		isRepeatAttack = false;
	}
	
	public void OnEatBtnClick(){
		hideEatPanel();
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerEat();
		GameManager.Instance.ChangeState(GameManager.SoundState.PREYEATSOUND);
	}

	public GameObject Pool {
		get { return pool; }
		set { pool = value; }
	}

	/// <summary>
	/// pool is assigned through the Pool property. When it is null the drink still happens and only
	/// the splash is skipped.
	/// </summary>
	public void OnDrinkBtnClick(){
		
		questMgr.updateQuest(2);
		
		if(pool){
			Vector3 position = new Vector3(pool.transform.position.x,pool.transform.position.y+0.3f,pool.transform.position.z);
			// The splash appears 0.3 above the pool origin and is destroyed after 4 s.
			GameObject splash = Instantiate(Resources.Load("Effects/WaterSurfaceSplash"),position,Quaternion.identity) as GameObject;
			Destroy(splash,4);
		}

		GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerDrink();
		drinkPanel.alpha = 0;
		drinkPanel.interactable = false; 
		drinkPanel.blocksRaycasts = false;
	}
	
	/// <summary>
	/// Music is muted only when it is enabled, and the game is paused before the level exit state
	/// is requested.
	/// </summary>
	public void OnResetClick() {
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if (UserPrefs.isMusic) {
			GameManager.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
		}
		GetComponent<PauseResume>().pauseGame();
		GameManager.Instance.ChangeState(GameManager.GameState.LEVELEXIT);
	}
	
	
	public void hungerGain(float gain) {
		newHungerValue = gain;
	}
	
	public void healthDecrease(float decrease) {
		isPlayerHit = true;
		int size;
		// Damage is scaled by an entry of Constants.wolfHealth: playerID 0 and 1 use their own
		// entries, and any other id uses index 2. With decrease 40 and size 100 the loss is 40 /
		// 100 * 5 = 2 health.
		if(UserPrefs.playerID == 0) {
			size = Constants.wolfHealth[0];
		}	else if(UserPrefs.playerID == 1) {
			size = Constants.wolfHealth[1];
		} else {
			size = Constants.wolfHealth[2];
		}
		
		float currentDamage = (decrease / size) * 5;
		
		// Stored health drops at once; healthCheck then animates the bar toward newHealthValue.
		newHealthValue = updateHealth(currentDamage, 0);
		Invoke("isPlayerHitFalse", 0.5f);
	}

	private void isPlayerHitFalse() {
		isPlayerHit = false;
	}
	
	/// <summary>
	/// Mode 0 subtracts change and returns the new ratio: 180 health out of 180 with change 2 gives
	/// 178 / 180 ≈ 0.989. Any other mode ignores change, returns the current ratio and then adds
	/// deltaTime * 4. Neither mode clamps the stored amount.
	/// </summary>
	float updateHealth(float change, int mode) {
		float newValue;
		if(mode == 0) {
			newValue = (playerUpdatedHealth - change) / (totalHealth);
			playerUpdatedHealth  = playerUpdatedHealth - change * 1f;
		}	else {
			newValue = (playerUpdatedHealth)/(totalHealth);
			playerUpdatedHealth =  playerUpdatedHealth + Time.deltaTime * healthRegenerateRate;
		}
		return newValue;
	}
	
	/// <summary>
	/// false spends change and returns the lowered ratio. true returns the current ratio and then
	/// adds deltaTime * 5, unless the player is drinking.
	/// </summary>
	float updateEnergy(float change, bool updateMode) {
		float newValue;
		if(updateMode == false) {
			newValue=(playerUpdatedEnergy - change) / (totalEnergy);
			playerUpdatedEnergy  = playerUpdatedEnergy - change;
		}	else {
			if(playerController.getDrinkStatus()) {
				newValue = (playerUpdatedEnergy)/(totalEnergy);
			} else  {
				newValue = (playerUpdatedEnergy)/(totalEnergy);
				playerUpdatedEnergy =  playerUpdatedEnergy + Time.deltaTime * energyRegenerateRate;
			}	
		}
		return newValue;
	}

	private void setIsChargeAttackInProgress() {
		isChargeAttackInProgress = false;
	}
	
	public void expGain(float exp, int level) {
		// Reacquires the UI references when expBar is unset, for example if this runs before
		// Start.
		if(expBar==null) {
			expBar = GameObject.FindWithTag("ExperienceBar").GetComponent<Image>();
			expPercentage = GameObject.FindWithTag("ExperiencePercentage").GetComponent<Text>();
		}
		expBar.fillAmount = exp;
		
		// exp is a 0 to 1 fraction, shown rounded to a whole percent: 0.456 shows "46 %".
		expPercentage.text = (exp * 100).ToString("F0") + " %";
	}

}
