/*
 * A game-wide singleton that records the current and previous game state and the current sound
 * state, and routes state changes to menus, ads and analytics. ChangeState with a GameState stores
 * it, may swap a level completion for the rate-us prompt, switches the sub-menu, then runs
 * per-state side effects. ChangeState with a SoundState stores it and asks the sound manager to
 * play. Purchases are forwarded to the store manager; their results credit coins or unlocks
 * through UserPrefs and are logged with a price looked up by package name.
 */
using UnityEngine;

public class GameManager : SingeltonBase <GameManager>
{
	public enum GameState
	{
		INTRO,
		MAINMENU,
		EPISODEMENU,
		LEVELSELECTIONMENU,
		VEHICLESELECTIONMENU,
		CAMERAROTATION,
		CRASHED,
		TIMEOVER,
		PAUSED,
		GAMEPLAY,
		RATEUS,
		OUTOFCOINS,
		STORE,
		LEVELCOMPLETE,
		LEVELSKIP,
		LEVELSETTINGS,
		LEVELEXIT,
		THANKYOU,
		EPISODEUNLOCK,
		LOADING,
		REWARDMENU,
		UNLOCKALLLEVELS,
		LOCKEDLEVELUNLOCK,
		DOOROPENED,
		TUTORIAL,
		DOORCLOSED,
		ATTACKINSTRUCTIONS,
		Escape,
		EVOLVEMENU,
		FAMILYMENU,
		PLAYERSELECTIONMENU,
		BUYMORESTEALTH
	};

	public enum SoundState
	{
		BUTTONCLICKSOUND,
		MUTESOUND,
		UNMUTESOUND,
		MENUSOUND,
		QUESTCOMPLETIONSOUND,
		LEVELUPSOUND,
		STINGBOMBSOUND,
		PREYEATSOUND,
		PLAYERATTACKSOUND,
		DIGSOUND,
		PLAYERRUNSOUND,
		PLAYERDEATHSOUND,
		WATERSPLASHSOUND,
		PLAYERHEALTHDOWNSOUND,
		PREYATTACKSOUND,
		PREYDEATHSOUND,
		MUTEMUSIC,
		UNMUTEMUSIC,
		HITSOUND,
		UPGRADESOUND,
		THUNDERSOUND,
		RAINSOUND,
		NIGHTBGSOUND,
		RUNNING,
		MUTERUNNING,
		MENUPLAYERSOUND,
		NONE
	};

	public delegate void StateHandler (GameState state);
	public event StateHandler OnStateChange;

	public enum GameDebug
	{
		ON,
		OFF

	};

	public enum DebugType
	{
		LOG,
		ERROR,
		WARNING

	};

	/// <summary>
	/// Overwritten by every SetGameState call, so it holds the state just before the last one set,
	/// including an intermediate LEVELCOMPLETE when the rate-us swap happens.
	/// </summary>
	private GameState previousGameState;
	private GameState currentGameState;
	private SoundState currentSoundState;
	/// <summary>
	/// Counts level completions: the third completion, seen while the count is 2, is replaced by
	/// the rate-us prompt and the count moves to 3, so the prompt appears once while this instance
	/// lives.
	/// </summary>
	int RateUsCount;
	/// <summary>
	/// Lets the first MAINMENU entry show an ad whatever state preceded it; cleared after that ad.
	/// </summary>
	bool gameLaunch = true;

	public GameDebug gameLog;

	// Use this for initialization
	void Start ()
	{
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GameLaunch::Splash");
		UserPrefs.Load ();
		SingeltonBase<SoundManager>.Instance.setMusicAndSound ();

	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}

	public GameState GetCurrentGameState ()
	{
		return currentGameState;
	}

	public GameState GetPreviousGameState ()
	{
		return previousGameState;
	}

	public SoundState GetSoundState ()
	{
		return currentSoundState;
	}

	void SetGameState (GameState state)
	{
		previousGameState = currentGameState;
		currentGameState = state;

	}

	void SetSoundState (SoundState state)
	{
		currentSoundState = state;
	}

	public void ChangeState (GameState state)
	{
		SetGameState (state);
		// SetGameState(LEVELCOMPLETE) has already run, so after the second call previousGameState
		// is LEVELCOMPLETE; state is reassigned so the sub-menu and the switch both see RATEUS,
		// which also skips LEVELCOMPLETE's counter increment.
		if (RateUsCount == 2 &&  state == GameState.LEVELCOMPLETE && !UserPrefs.isRatesUS) {
			SetGameState (GameState.RATEUS);
			state = GameState.RATEUS;
			RateUsCount++;
		}
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu (state);
		switch (currentGameState) {
		case GameState.INTRO:

			break;
		case GameState.MAINMENU:
			// The main-menu ad shows on the first entry after launch and on returns from the
			// evolve, level exit, gameplay or family menus.
			if (SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.EVOLVEMENU || SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.LEVELEXIT || gameLaunch || SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.GAMEPLAY || SingeltonBase<GameManager>.Instance.GetPreviousGameState () == GameState.FAMILYMENU) {
				SingeltonBase<AdsManager>.Instance.DisplayAd ();
				gameLaunch = false;
			}
			break;
		case GameState.TIMEOVER:
			break;
		case GameState.PAUSED:
			break;
		case GameState.LEVELCOMPLETE:
			RateUsCount++;
			break;
		case GameState.GAMEPLAY:
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:Start");
			SingeltonBase<AdsManager>.Instance.DisplayAd ();
			break;
		case GameState.CRASHED:
			break;
		case GameState.DOOROPENED:
			UserPrefs.openDoor = true;
			break;
		case GameState.DOORCLOSED:
			UserPrefs.closeDoor = true;
			break;
		case GameState.FAMILYMENU:
			// Entering the family or evolve menu calls the ads manager's request method, and
			// leaving either for the main menu shows an ad.
			SingeltonBase<AdsManager>.Instance.RequestForMopubAd ();
			break;
		case GameState.EVOLVEMENU:
			SingeltonBase<AdsManager>.Instance.RequestForMopubAd ();
			break;
		case GameState.VEHICLESELECTIONMENU:
			break;
		default:
			break;			
		}
	}

	/// <summary>
	/// PlaySound receives no argument, so the chosen sound reaches the sound manager only by being
	/// stored first.
	/// </summary>
	public void ChangeState (SoundState soundState)
	{
		SetSoundState (soundState);
		SingeltonBase<SoundManager>.Instance.PlaySound ();

	}

	public void ChangeState (SoundState soundState, GameState gameState)
	{
		// Sound is set and played before the game state changes and the menu switches.
		ChangeState (soundState);
		ChangeState (gameState);
			
	}



	public void PurchasePackage (string package)
	{
		Debug.Log("game Manager Purchase Package: " +package);
        SingletonForScripts<StoreManager>.Instance.PurchasePackage (package);
		// The attempt event carries the GetPackagePrice value, which is 0 for package names that
		// method does not list.
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:IAP:Try:"+GetPackagePrice(package));
			
	}

	public void Restore ()
	{
		SingletonForScripts<StoreManager>.Instance.RestoreCompletedTransactions ();
			
	}

	public void ShowLeaderBoard ()
	{
	}

	public void GoogleSignIn ()
	{
	}

	public void ShowAchievements ()
	{
	}

	public void SubmitScore (long vehiclesParked, long coinsCollected)
	{
	}

	public void SubmitAchievement()
	{
	}

	public void AddCoins (int coins)
	{

		// During a challenge the reward is credited on top of the coins; coinsCollected counts
		// only the coins argument.
		if (Constants.ChallengeState) {
			UserPrefs.totalCoins += Constants.ChallengeReward;
		}
		UserPrefs.totalCoins += coins;

        UserPrefs.coinsCollected += coins;
        UserPrefs.Save ();
	}

	public void SubtractCoins (int coins)
	{
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save ();
	}

	/// <summary>
	/// Every result is logged, but only success changes state: isIgnoreAds is set, then the package
	/// name picks a coin grant, the empty name calls removeAds, and the family package unlocks both
	/// support animals and refreshes the family menu and pack button when they exist.
	/// </summary>
	public void PurchaseProductResult (string package, bool result)
	{
        Debug.LogError("Purchase Prod Result : " + package + " result: " + result);
		LogGAEvent (package, result);
		if (result) {

			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Shop::IAP::Success");

			UserPrefs.isIgnoreAds = true;
			SingeltonBase<SoundManager>.Instance.PlaySound ();
			// currentPackageCoins records the coin tier bought, numbered 1 to 5 by ascending coin
			// amount.
			if (package == "com.brilaro.wildtiger.coins2500") {
				Constants.currentPackageCoins = 1;
				AddCoins (2500);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == "com.brilaro.wildtiger.coins8000") {
				Constants.currentPackageCoins = 2;
				AddCoins (8000);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == "com.brilaro.wildtiger.coins11000") {
				Constants.currentPackageCoins = 3;
				AddCoins (11000);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == "com.brilaro.wildtiger.coins23500") {
				Constants.currentPackageCoins = 4;
				AddCoins (23500);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == "com.brilaro.wildtiger.coins40000") {
				Constants.currentPackageCoins = 5;
				AddCoins (40000);
				UserPrefs.isCoinsPurchsed = true;
			} else if (package == string.Empty) {
				SingeltonBase<AdsManager>.Instance.removeAds ();
			}
            else if (package == "com.brilaro.wildtiger.vgpcoins40000")
            {
                Constants.currentPackageCoins = 5;
                AddCoins(40000);
                UserPrefs.isCoinsPurchsed = true;
            }
            else if (package == "com.brilaro.trex.dinosaur.king.unlockfamily") {
				UserPrefs.supportAnimal1 = true;
				UserPrefs.supportAnimal2 = true;
				UserPrefs.isCoinsPurchsed = true;
				UserPrefs.Save ();
				if (GameObject.FindGameObjectWithTag ("FamilyMenu") != null) {
					GameObject.FindGameObjectWithTag ("FamilyMenu").GetComponent<FamilyMenuListener> ().UpdateMenu ();
				}
				if (GameObject.Find ("btn_Pack") != null) {
					GameObject.Find ("btn_Pack").SetActive (false);
				}
			}
			// Saved again after the branch so isIgnoreAds and any flags set above are stored
			// before the menu manager hears the result.
			UserPrefs.Save ();
			SingeltonBase<MenuManager>.Instance.PurchaseProductResult (package, result);
		}		
	}

	/// <summary>
	/// Successes go out as business events carrying the price; failures as design events with the
	/// price in the event name.
	/// </summary>
	void LogGAEvent (string package, bool result)
	{
		if (result) {
			SingeltonBase<GAManager>.Instance.LogBusinessEvent (GetPackagePrice(package), "Store:IAP:Success:", null, null, null);
		}
		else {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("Store:IAP:Fail:" + GetPackagePrice(package));
		}
	}

	int GetPackagePrice (string package)
	{
		int price = 0;
		if (package == "com.brilaro.wildtiger.coins2500") {
			price = 99;
		} else if (package == "com.brilaro.wildtiger.coins8000") {
			price = 199;
		} else if (package == "com.brilaro.wildtiger.coins11000") {
			price = 299;
		} else if (package == "com.brilaro.wildtiger.coins23500") {
			price = 399;
		}  else if (package == string.Empty) {
			price = 99;
		}
		return price;
	}

	public void AddTime (float time)
	{
		// RequireReceiver makes Unity report an error if the tagged object has no AddTime handler.
		GameObject.FindWithTag ("Thumb").SendMessage ("AddTime", time, SendMessageOptions.RequireReceiver);
	}

	public void ShowTime (int price)
	{
		GameObject.FindWithTag ("TimerText").SendMessage ("ScaledTimerText", price, SendMessageOptions.RequireReceiver);
	}

	//Print Debug Statements
	public void Print (string text, DebugType type)
	{
		// Text is printed only while gameLog is ON; type picks the console level.
		if (gameLog.Equals (GameDebug.ON)) {	
			switch (type) {
			case DebugType.LOG:
				Debug.Log (text);
				break;
			case DebugType.ERROR:
				Debug.LogError (text);
				break;
			case DebugType.WARNING:
				Debug.LogWarning (text);
				break;
			}
		}
	}
	
}
