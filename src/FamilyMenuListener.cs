/*
 * Drives the family menu, where a second family member is unlocked with coins and then upgraded up
 * to level 10, while the first member is unlocked only through a paid package. Each button carries
 * this component and branches on its GameObject name. For the member 2 button, Start shows either
 * the unlock price or the upgrade panel with bars filled from the saved counter. BtnOnClick
 * deducts coins, bumps Family2Counter, fills the matching bar, refreshes labels and saves
 * UserPrefs at the end of every click; a shortfall requests the smallest coin package that covers
 * it. Close acts differently during gameplay, where the menu is only a preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class FamilyMenuListener : MonoBehaviour {

	GameObject coinsLabel;
    GameObject family1PriceLabel;
    GameObject family2PriceLabel;
    GameObject family1UnlockLabel;
    GameObject family2UnlockLabel;
    GameObject family1BarPanel;
    GameObject family2BarPanel;
    GameObject upgradeEffect;
    ReferenceScript references;
    Vector3 upgradeEffectPosition;

    void Start () {
        upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
        references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();

        // Get Label
        coinsLabel = GameObject.FindWithTag("lbl_CoinsFamilyMenu");

        // Only the member 2 button looks up the member 2 labels and panel, so those fields stay
        // null on every other button instance.
        if (gameObject.name.Equals("btn_Member2Purchase"))
        {
            family2PriceLabel = GameObject.FindWithTag("lbl_Member2Price");
            family2UnlockLabel = GameObject.FindWithTag("lbl_Member2UnlockDescription");
            // The panel is cached before it may be deactivated, because GameObject.Find only
            // returns active objects and the click handler must show it again later.
            family2BarPanel = GameObject.Find("Member2BarPanel");

            // While locked, the level bars are hidden and the label shows the one-off unlock
            // price.
            if (!UserPrefs.supportAnimal2)
            {
                family2BarPanel.SetActive(false);
                family2PriceLabel.GetComponent<Text>().text = (Constants.Family2UnlockPrice).ToString();
            }
            else
            {
                family2BarPanel.SetActive(true);
                family2UnlockLabel.gameObject.SetActive(false);
                // The upgrade price scales with the current level: a unit price of 500 at level 3
                // shows 1500.
                family2PriceLabel.GetComponent<Text>().text = (Constants.FamilyUpgradePrice * UserPrefs.Family2Counter).ToString();
                for (int i = 1; i <= UserPrefs.Family2Counter; i++)
                {
                    // Bars are found scene-wide by name, which works because the panel was
                    // activated just above.
                    GameObject newFamily2Bar = GameObject.Find("Member2Bar_" + i.ToString());
                    newFamily2Bar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
                }
            }

			// Level 10 is the cap, so a maxed member hides its purchase button.
			if (UserPrefs.Family2Counter == 10) {
				gameObject.SetActive(false);
			}
        }
    }

    // Update is called once per frame
    void Update() { }

    /// <summary>
    /// Returns to the main menu state and starts the menu before destroying the family menu, which
    /// is the reverse of the order Close uses.
    /// </summary>
    public void UpdateMenu() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.StartMenu();
        Destroy(GameObject.FindGameObjectWithTag("FamilyMenu"));

    }

	/// <summary>
	/// Dispatches on this object's name; whichever branch runs, UserPrefs is saved at the end.
	/// </summary>
	public void BtnOnClick () {

		if (name.Equals("btn_Back"))
		{
            Close();
		}
		else if (name.Equals("btn_Store"))
		{
            SingeltonBase<GAManager>.Instance.LogDesignEvent("FamilyMenu::Store");
            Destroy(GameObject.FindWithTag("FamilyMenu"));
            Resources.UnloadUnusedAssets();

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}

        else if (name.Equals("btn_Member1Purchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Member 1 has no coin path. While locked, a press only requests the unlock package,
            // and once unlocked it does nothing beyond the click sound.
            if (!UserPrefs.supportAnimal1)
            {
                SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.trex.dinosaur.king.unlockfamily");
            }
        }

        else if (name.Equals("btn_Member2Purchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (!UserPrefs.supportAnimal2)
            {
                // Unlocking costs the fixed Family2UnlockPrice, not the per-level price.
                if (UserPrefs.totalCoins >= Constants.Family2UnlockPrice)
                {
                    upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.03f, transform.position.z - 0.05f);
                    Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Family::Unlock::Member2");
                    UserPrefs.totalCoins -= Constants.Family2UnlockPrice;
                    // The unlock itself counts as a level, so the counter moves up before its bar
                    // is filled.
                    UserPrefs.Family2Counter++;
                    UserPrefs.supportAnimal2 = true;

                    // The panel is shown before the bar lookup below, because GameObject.Find
                    // skips inactive objects and would miss bars inside a hidden panel.
                    family2BarPanel.SetActive(true);
                    family2UnlockLabel.gameObject.SetActive(false);

                    GameObject newFamily2Bar = GameObject.Find("Member2Bar_" + UserPrefs.Family2Counter.ToString());
                    newFamily2Bar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
                    // Shows the unit upgrade price, which equals FamilyUpgradePrice times the
                    // counter once the unlock has brought the counter to 1.
                    family2PriceLabel.GetComponent<Text>().text = Constants.FamilyUpgradePrice.ToString();
                    this.UpdateCoins();

                    // If the menu was opened during play, the SupportShopController in the scene
                    // is told at once to unlock the second member.
                    if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
                    {  
                        SupportShopController supportController = GameObject.FindGameObjectWithTag("SupportShop").GetComponent<SupportShopController>();
                        supportController.unlockChild2();
                    }
                    
                }
                else if (UserPrefs.totalCoins < Constants.Family2UnlockPrice)
                {
                    PurchasePackage(Constants.Family2UnlockPrice - UserPrefs.totalCoins);
                }
            }
            else if (UserPrefs.totalCoins >= Constants.FamilyUpgradePrice * UserPrefs.Family2Counter && UserPrefs.Family2Counter < 10)
            {
                // Reached when the member is already unlocked, there are coins for the current
                // level's price and the level is below 10.
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.03f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
				// The cost uses the counter before the increment. At level 3 with a unit price of
				// 500, 1500 is paid, the counter becomes 4 and the label then shows 2000.
				UserPrefs.totalCoins -= Constants.FamilyUpgradePrice * UserPrefs.Family2Counter;
                UserPrefs.Family2Counter++;
                GameObject newFamily2Bar = GameObject.Find("Member2Bar_" + UserPrefs.Family2Counter.ToString());
                newFamily2Bar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
                family2PriceLabel.GetComponent<Text>().text = (Constants.FamilyUpgradePrice * UserPrefs.Family2Counter).ToString();
                // Disabling this button does not end the method, so the coin label is still
                // refreshed below.
                if (UserPrefs.Family2Counter == 10)
                {
                    gameObject.SetActive(false);
                }
                this.UpdateCoins();
            }
            else if (UserPrefs.totalCoins < Constants.FamilyUpgradePrice * UserPrefs.Family2Counter)
            {
                // Reached only on a shortfall; at level 10 with enough coins, neither branch
                // matches and nothing is bought.
                PurchasePackage(Constants.FamilyUpgradePrice * UserPrefs.Family2Counter - UserPrefs.totalCoins);
            }

        }

        // Runs for every branch, including Back and Store, and persists any coin, counter or
        // unlock change.
        UserPrefs.Save();
    }

     

    /// <summary>
    /// During gameplay only the menu object is destroyed and the game state is left alone;
    /// elsewhere, Close also returns to the main menu.
    /// </summary>
    public void Close() {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) //close preview
        {
            Destroy(GameObject.FindWithTag("FamilyMenu"));
        }
        else //close menu
        {
            Destroy(GameObject.FindWithTag("FamilyMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
            SingeltonBase<MenuManager>.Instance.StartMenu();
        }
    }

    /// <summary>
    /// Refreshes only the coin total; price labels are set directly in the purchase branches.
    /// </summary>
    public void UpdateCoins() {
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
    }

    void InitializeBars() {
        for (int i = 1; i <= UserPrefs.Family1Counter; i++)
        {
            GameObject newFamily1Bar = family1BarPanel.transform.Find("Member1Bar_" + i.ToString()).gameObject;
            newFamily1Bar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");
        }
        for (int i = 1; i <= UserPrefs.Family2Counter; i++)
        {
            GameObject newFamily2Bar = family2BarPanel.transform.Find("Member2Bar_" + i.ToString()).gameObject;
            newFamily2Bar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");
        }
    }

    /// <summary>
    /// Uses the same tier choice as the upgrade menu: the first threshold at or above the shortfall
    /// picks the package. For example, 9000 short requests the 11000 tier, and above 40000 nothing
    /// is requested.
    /// </summary>
    void PurchasePackage(int requiredCoins)
    {
        if (requiredCoins <= 2500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins2500");
        }
        else if (requiredCoins <= 8000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins8000");
        }
        else if (requiredCoins <= 11000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins11000");
        }
        else if (requiredCoins <= 23500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins23500");
        }
        else if (requiredCoins <= 40000)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins40000");
        }
    }
    

    /// <summary>
    /// Editor Reset callback that clears both counters and both unlock flags, then saves.
    /// </summary>
    void Reset() {
        UserPrefs.Family1Counter = 0;
        UserPrefs.Family2Counter = 0;
        UserPrefs.supportAnimal1 = false;
        UserPrefs.supportAnimal2 = false;
        UserPrefs.Save();
    }

    //For Level Settings
    public void ShowSettingMenu() {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }
   
}
