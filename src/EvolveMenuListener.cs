/*
 * Runs the upgrade menu, where coins buy up to ten levels each of attack, energy and health. Every
 * button in the menu carries this component and branches on its own GameObject name, both in Start
 * and in BtnOnClick. Prices live in static Constants fields and counters in UserPrefs, so all
 * button instances share them. The attack button's Start derives the prices and fills the bars for
 * the whole menu. A purchase deducts coins, raises the price, bumps the counter, saves, fills the
 * next bar and refreshes the labels; a shortfall instead asks GameManager for the smallest coin
 * package that covers it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvolveMenuListener : MonoBehaviour {

    /// <summary>
    /// Effect prefab loaded from Resources in Start and spawned near the button on each successful
    /// upgrade.
    /// </summary>
    GameObject upgradeEffect;
    /// <summary>
    /// Found through the object tagged Referrer; supplies the filled bar sprite by name.
    /// </summary>
    ReferenceScript references;
    Vector3 upgradeEffectPosition;

    /// <summary>
    /// Labels and bar panels are looked up once in Start and cached, because BtnOnClick,
    /// UpdateLabels and InitializeBars all write to them.
    /// </summary>
    GameObject coinsLabel;
    GameObject healthLabel;
    GameObject attackLabel;
    GameObject energyLabel;
    GameObject attackBarPanel;
    GameObject energyBarPanel;
    GameObject healthBarPanel;

    void Start() {
        upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
        references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();

        // Get Label
        coinsLabel = GameObject.FindWithTag("lbl_CoinsEvolveMenu");
        attackLabel = GameObject.FindWithTag("lbl_AttackPrice");
        energyLabel = GameObject.FindWithTag("lbl_EnergyPrice");
        healthLabel = GameObject.FindWithTag("lbl_HealthPrice");
        attackBarPanel = GameObject.Find("AttackBarPanel");
        energyBarPanel = GameObject.Find("EnergyBarPanel");
        healthBarPanel = GameObject.Find("HealthBarPanel");

        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

        // delete UP Icon if needed
        if (gameObject.name.Equals("btn_AttackPurchase")) {
            // Price equals counter times PriceIncrement. With an increment of 100 and an attack
            // counter of 3, the next attack level costs 300; the purchase branches keep this in
            // step by adding one increment per level bought.
            Constants.AttackAddPrice = UserPrefs.AttackBarCounter * Constants.PriceIncrement;
            Constants.EnergyAddPrice = UserPrefs.EnergyBarCounter * Constants.PriceIncrement;
            Constants.HealthAddPrice = UserPrefs.HealthBarCounter * Constants.PriceIncrement;
            // Labels and bars read the prices set just above, so these calls must come after them.
            UpdateLabels();
            InitializeBars();
            // Ten is the level cap, so a maxed track hides its purchase button.
            if (UserPrefs.AttackBarCounter == 10) {
                gameObject.SetActive(false);
            }
        }

        if (gameObject.name.Equals("btn_EnergyPurchase")) {
            if (UserPrefs.EnergyBarCounter == 10) {
                gameObject.SetActive(false);
            }
        }

        if (gameObject.name.Equals("btn_HealthPurchase")) {
            if (UserPrefs.HealthBarCounter == 10) {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Dispatches on this GameObject's name, so one handler serves Back, Store and the three
    /// purchase buttons; any other name does nothing.
    /// </summary>
    public void BtnOnClick() {

        if (name.Equals("btn_Back"))
        {
            Close();
        }
        else if (name.Equals("btn_Store"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("EvolveMenu::Store");
            // Destroys the whole menu object, not just this button, and frees assets nothing
            // references any more before switching to the store state.
            Destroy(GameObject.FindWithTag("EvolveMenu"));
            Resources.UnloadUnusedAssets();

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }

        else if (name.Equals("btn_AttackPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Both coins and the level cap are checked. With enough coins at level 10, a press
            // does nothing beyond the click sound.
            if (UserPrefs.totalCoins >= Constants.AttackAddPrice && UserPrefs.AttackBarCounter < 10)
            {
                upgradeEffectPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
                // Coins are deducted at the old price before the price rises by one increment,
                // which keeps price equal to counter times increment. For example, 300 paid at
                // level 3 leaves the next price at 400 for level 4.
                UserPrefs.totalCoins -= Constants.AttackAddPrice;
                Constants.AttackAddPrice += Constants.PriceIncrement;
                UserPrefs.AttackBarCounter++;
                UserPrefs.Save();

                // Deactivating this button does not stop the method, so the tenth bar is still
                // filled below.
                if (UserPrefs.AttackBarCounter == 10) {
                    gameObject.SetActive(false);
                }

                //add new bar instead of create
                GameObject newAttackBar = attackBarPanel.transform.Find("Attackbar_" + UserPrefs.AttackBarCounter.ToString()).gameObject;
                // The bar found just above is named by the new counter value, since bars are
                // numbered from 1; reaching level 4 fills Attackbar_4.
                newAttackBar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");
                UpdateLabels();
            }
            else if (UserPrefs.totalCoins < Constants.AttackAddPrice)
            {
                // The argument is the missing amount, which is at least 1 here because coins are
                // below the price.
                PurchasePackage(Constants.AttackAddPrice - UserPrefs.totalCoins);
            }
        }

        else if (name.Equals("btn_EnergyPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (UserPrefs.totalCoins >= Constants.EnergyAddPrice && UserPrefs.EnergyBarCounter < 10)
            {
                // Energy and health effects are offset from the button position, while the attack
                // effect spawns exactly on it.
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.002f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
                UserPrefs.totalCoins -= Constants.EnergyAddPrice;
                Constants.EnergyAddPrice += Constants.PriceIncrement;
                UserPrefs.EnergyBarCounter++;
                UserPrefs.Save();

                if (UserPrefs.EnergyBarCounter == 10) {
                    gameObject.SetActive(false);
                }

                GameObject newEnergyBar = energyBarPanel.transform.Find("Energybar_" + UserPrefs.EnergyBarCounter.ToString()).gameObject;
                newEnergyBar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");

                UpdateLabels();
            }
            else if (UserPrefs.totalCoins < Constants.EnergyAddPrice)
            {
                PurchasePackage(Constants.EnergyAddPrice - UserPrefs.totalCoins);
            }
        }

        else if (name.Equals("btn_HealthPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (UserPrefs.totalCoins >= Constants.HealthAddPrice && UserPrefs.HealthBarCounter < 10)
            {
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.005f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Health");
                UserPrefs.totalCoins -= Constants.HealthAddPrice;
                Constants.HealthAddPrice += Constants.PriceIncrement;
                UserPrefs.HealthBarCounter++;
                UserPrefs.Save();

                if (UserPrefs.HealthBarCounter == 10) {
                    gameObject.SetActive(false);
                }

                GameObject newHealthBar = healthBarPanel.transform.Find("Healthbar_" + UserPrefs.HealthBarCounter.ToString()).gameObject;
                newHealthBar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");

                UpdateLabels();
            }
            else if (UserPrefs.totalCoins < Constants.HealthAddPrice)
            {
                PurchasePackage(Constants.HealthAddPrice - UserPrefs.totalCoins);
            }
        }
    }

    /// <summary>
    /// Used by the Back button. It removes the tagged menu, frees unused assets, returns to the
    /// main menu state and has MenuManager start the menu again.
    /// </summary>
    public void Close() {
        Destroy(GameObject.FindWithTag("EvolveMenu"));
        Resources.UnloadUnusedAssets();

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.StartMenu();
    }

    public void UpdateCoins() {

        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
    }

    /// <summary>
    /// Rewrites coins and all three prices from the shared values, so the labels match after any
    /// single purchase.
    /// </summary>
    void UpdateLabels() {
       coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
       healthLabel.GetComponent<Text>().text = Constants.HealthAddPrice.ToString();
       attackLabel.GetComponent<Text>().text = Constants.AttackAddPrice.ToString();
       energyLabel.GetComponent<Text>().text = Constants.EnergyAddPrice.ToString();
    }

    /// <summary>
    /// Fills bars 1 through each counter with the filled sprite to show saved progress; a counter
    /// of 0 fills none, and bars above the counter are left untouched.
    /// </summary>
    void InitializeBars() {
        for (int i = 1; i <= UserPrefs.AttackBarCounter; i++) {
            GameObject newAttackBar = attackBarPanel.transform.Find("Attackbar_" + i.ToString()).gameObject;
            newAttackBar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
        }
        for (int i = 1; i <= UserPrefs.EnergyBarCounter; i++) {
            GameObject newEnergyBar = energyBarPanel.transform.Find("Energybar_" + i.ToString()).gameObject;
            newEnergyBar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
        }
        for (int i = 1; i <= UserPrefs.HealthBarCounter; i++) {
            GameObject newHealthBar = healthBarPanel.transform.Find("Healthbar_" + i.ToString()).gameObject;
            newHealthBar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
        }
    }

    /// <summary>
    /// Picks the first tier whose threshold covers the shortfall. Being 3000 coins short skips the
    /// 2500 tier and requests the 8000 one, and shortfalls above 40000 request nothing.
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
    /// Unity calls Reset in the Editor when the component is added or reset; here it sets all three
    /// counters to 1 and saves.
    /// </summary>
    void Reset() {
        UserPrefs.AttackBarCounter = 1;
        UserPrefs.EnergyBarCounter = 1;
        UserPrefs.HealthBarCounter = 1;

        UserPrefs.Save();
    }
}
