/*
 * Drives a character-selection menu: each button with this script looks up the shared labels, lock
 * overlay and stat bars in Start, then shows the currently selected entry. BtnOnClick branches on
 * the object's own name to play, go back, open the store or unlock. Unlocking deducts coins and
 * saves; if coins fall short, it requests a coin package sized to the gap. SetStats redraws the
 * price, name, description, lock state and the two ten-segment bars for one index, and is public
 * so it can be rerun for another index. All state lives in the static UserPrefs and Constants
 * arrays, indexed by UserPrefs.playerID.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionListener : MonoBehaviour
{
	static bool isDisable = false;

	GameObject moreGamesLabel;
	GameObject levelLabel;
	GameObject coinsLabel;
	
	GameObject[] lionsArray;
	LionSelectionCamera moveCamera;


	CanvasGroup unlockCG;
	CanvasGroup lockCG;
	
	
	
	GameObject healthBarPanel;
	GameObject attackBarPanel;

	GameObject wolfPrice;
	GameObject wolfName;
	GameObject wolfDesc;
	GameObject unlockBtn;
	GameObject coinsSprite;

	ReferenceScript references;
	
	/// <summary>
	/// Each instance looks up its UI objects by tag and name, so they must exist in the scene when
	/// Start runs; otherwise the chained GetComponent calls throw.
	/// </summary>
	void Start () 
	{
		moveCamera = Camera.main.GetComponent<LionSelectionCamera>();

		// The unlock button starts hidden. SetStats at the end of Start shows it again if the
		// selected entry is still locked.
		if(gameObject.name.Equals("btn_Unlock"))
		{
			unlockCG = GetComponent<CanvasGroup>();
			unlockCG.alpha = 0;
			unlockCG.interactable = false;
			unlockCG.blocksRaycasts = false;
		}

		coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

		attackBarPanel = GameObject.Find("AttackBarPanel");
		healthBarPanel = GameObject.Find("HealthBarPanel");
		unlockBtn = GameObject.Find("btn_Unlock");
		wolfPrice = GameObject.FindWithTag("lbl_WolfPrice");
		wolfName = GameObject.FindWithTag("WolfName");
		wolfDesc = GameObject.FindWithTag("lbl_WolfDescription");

		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();

		// unlockCG is taken from the found unlock button, so every instance, not only the button
		// itself, can show or hide it.
		unlockCG = unlockBtn.GetComponent<CanvasGroup>();
		lockCG = GameObject.FindWithTag("lock_SelectionMenu").GetComponent<CanvasGroup>();

		coinsSprite = GameObject.FindWithTag("coinssprite");

		SetStats(UserPrefs.playerID);
	}
	

	public void BtnOnClick()
	{
		Debug.Log(this);

		// Actions are chosen by the GameObject's name, so renaming a button in the scene silently
		// removes its behaviour.
		if(name.Equals("btn_Play"))
		{
			if(! UserPrefs.vehicleUnlockArray[UserPrefs.playerID])
			{
				// The tag check keeps repeated taps from stacking more than one locked-player
				// message.
				if (!GameObject.FindGameObjectWithTag("LockedPlayerMessage"))
					Instantiate(Resources.Load("uGUIMenus/LockedPlayerMessage"));

				return;
			}
			
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Play");

			if(UserPrefs.playerID == 0) SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::African Cheetah");
			else if (UserPrefs.playerID == 1) SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Asiatic Cheetah");
			else SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::White Cheetah");




			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);

			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
			
		}else if(name.Equals("btn_Back"))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Back");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);

			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
			moveCamera.MoveBack();
			
		}else if(name.Equals("btn_Store"))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Store");
			// The store branch destroys the whole selection menu and unloads unused assets before
			// switching the game state to the store.
			Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
			Resources.UnloadUnusedAssets();
			
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}else if(name.Equals("btn_Unlock"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

			// Example: with 3000 coins and a price of 5000, the else branch passes a shortfall of
			// 2000 to PurchasePackage.
			if(UserPrefs.totalCoins >= Constants.wolfPrices[UserPrefs.playerID])
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Unlock::Cheetah");
			
				UserPrefs.totalCoins -= Constants.wolfPrices[UserPrefs.playerID];
				UserPrefs.vehicleUnlockArray[UserPrefs.playerID] = true;

				// Save runs after both the coin deduction and the unlock flag are set, so both
				// changes are written in the same call.
				UserPrefs.Save();

				unlockCG.alpha = 0;
				unlockCG.interactable = false;
				unlockCG.blocksRaycasts = false;
				
				lockCG.alpha = 0;
				lockCG.interactable = false;
				lockCG.blocksRaycasts = false;
				
				wolfPrice.GetComponent<Text>().text = "Unlocked";
				
				coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

				if(coinsSprite) coinsSprite.SetActive(false);

				UpdateCoins();
			}
			else
			{
				PurchasePackage(Constants.wolfPrices[UserPrefs.playerID] - UserPrefs.totalCoins);
			}
		}
	}


	void PurchasePackage(int requiredCoins)
	{

		// Picks the smallest listed package that covers the shortfall. For example, 9000 missing
		// selects the 11000 package, and a shortfall above 40000 requests no package.
		if(requiredCoins <= 2500)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins2500");
		}
		else if(requiredCoins <= 8000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins8000");
		}
		else if(requiredCoins <= 11000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins11000");
		}
		else if(requiredCoins <= 23500)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins23500");
		}
		else if(requiredCoins <= 40000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins40000");
		}

		// Refreshes the label with whatever UserPrefs.totalCoins holds right after the purchase
		// request.
		UpdateCoins();
	}


	public void SetStats(int  index)
	{

		if(UserPrefs.vehicleUnlockArray[index])
		{
			wolfPrice.GetComponent<Text>().text = "Unlocked";
			if(coinsSprite) coinsSprite.SetActive(false);

		}
		else
		{
			wolfPrice.GetComponent<Text>().text = Constants.wolfPrices[index].ToString();
			// Unlike the unlocked branch, this line does not check that coinsSprite was found.
			coinsSprite.SetActive(true);
		}


		wolfName.GetComponent<Image>().sprite = references.GetSprite(Constants.wolfName[index]);
		wolfDesc.GetComponent<Text>().text = Constants.wolfDescription[index];

		if(UserPrefs.vehicleUnlockArray[index])
		{
			unlockCG.alpha = 0;
			unlockCG.interactable = false;
			unlockCG.blocksRaycasts = false;

			lockCG.alpha = 0;
			lockCG.interactable = false;
			lockCG.blocksRaycasts = false;
		}
		else
		{
			unlockCG.alpha = 1;
			unlockCG.interactable = true;
			unlockCG.blocksRaycasts = true;

			lockCG.alpha = 1;
			lockCG.interactable = true;
			lockCG.blocksRaycasts = true;
		}

		// All ten segments of both bars are reset to the disabled sprite first, so a higher stat
		// from the previous entry leaves no filled segments behind.
		for(int i = 1; i <= 10; i++) 
		{
			GameObject attackBar = attackBarPanel.transform.Find("WolfAttackbar_"+i.ToString()).gameObject;
			attackBar.GetComponent<Image>().sprite = references.GetSprite("disable");
			
		}
		
		for(int i = 1; i <= 10; i++) 
		{
			GameObject healthBar = healthBarPanel.transform.Find("WolfHealthbar_"+i.ToString()).gameObject;
			healthBar.GetComponent<Image>().sprite = references.GetSprite("disable");
		}

		// Fills the first wolfAttack[index] segments: attack 7 fills segments 1 to 7 and leaves 8
		// to 10 disabled. Stat values must stay within 10, because no segment is named past 10.
		for(int i = 1; i <= Constants.wolfAttack[index]; i++) 
		{
			GameObject attackBar = attackBarPanel.transform.Find("WolfAttackbar_"+i.ToString()).gameObject;
			attackBar.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
			
		}
		
		for(int i = 1; i <= Constants.wolfHealth[index]; i++) 
		{
			GameObject healthBar = healthBarPanel.transform.Find("WolfHealthbar_"+i.ToString()).gameObject;
			healthBar.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
		}
	}	

	/// <summary>
	/// Rewrites the coin label from UserPrefs.totalCoins; it does not change the coin total.
	/// </summary>
	void UpdateCoins()
	{
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}
}
