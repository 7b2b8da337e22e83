/*
 * Runs the evolve menu's three upgrade buttons, each telling its stat apart by object name. The
 * attack button's Start sets the shared prices in Constants from the saved bar counters, writes
 * the price labels and fills the saved bars, so the other two buttons rely on it having started;
 * their own Start only hides them once maxed. A click either spends coins on one bar level, capped
 * at 10, or, when coins fall short, asks GameManager for the smallest coin pack that covers the
 * gap.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsEvolveMenuListner : MonoBehaviour
{
    private ReferenceScript references;
    private GameObject healthPriceLabel;
    private GameObject attackPriceLabel;
    private GameObject energyPriceLabel;
    public GameObject attackBarPanel;
    public GameObject energyBarPanel;
    public GameObject healthBarPanel;

    // Use this for initialization
    void Start()
    {
        // ReferenceScript supplies the filled-bar sprite by name, and the price labels are found
        // by tag, so these tagged objects must exist when Start runs.
        references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        attackPriceLabel = GameObject.FindWithTag("lbl_OptionsAttackPrice");
        energyPriceLabel = GameObject.FindWithTag("lbl_OptionsEnergyPrice");
        healthPriceLabel = GameObject.FindWithTag("lbl_OptionsHealthPrice");
        if (gameObject.name.Equals("btn_AttackPurchase"))
        {
            // Price is level times increment: with an increment of 100 and AttackBarCounter 3, the
            // next attack level costs 300. Adding one increment per purchase below keeps this
            // relation true.
            Constants.AttackAddPrice = UserPrefs.AttackBarCounter*Constants.PriceIncrement;
            Constants.EnergyAddPrice = UserPrefs.EnergyBarCounter*Constants.PriceIncrement;
            Constants.HealthAddPrice = UserPrefs.HealthBarCounter*Constants.PriceIncrement;
            UpdateLabels();
            InitializeBars();
            // A stat at 10 bars is full, so its button is hidden.
            if (UserPrefs.AttackBarCounter == 10)
            {
                gameObject.SetActive(false);
            }
        }
        else if (gameObject.name.Equals("btn_EnergyPurchase"))
        {
            if (UserPrefs.EnergyBarCounter == 10)
            {
                gameObject.SetActive(false);
            }
        }
        else if (gameObject.name.Equals("btn_HealthPurchase"))
        {
            if (UserPrefs.HealthBarCounter == 10)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void BtnOnClick()
    {
        if (name.Equals("btn_AttackPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Both coins and the 10-bar cap are checked; a maxed stat with enough coins falls
            // through both branches and only the click sound plays.
            if (UserPrefs.totalCoins >= Constants.AttackAddPrice && UserPrefs.AttackBarCounter < 10)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
                // Coins are taken at the old price before it is raised, and the new level is saved
                // together with the new coin total.
                UserPrefs.totalCoins -= Constants.AttackAddPrice;
                Constants.AttackAddPrice += Constants.PriceIncrement;
                UserPrefs.AttackBarCounter++;
                UserPrefs.Save();
                if (UserPrefs.AttackBarCounter == 10)
                   {
                   gameObject.SetActive(false);
                   }
                // The counter was already raised, so going from level 0 to 1 fills
                // OptionsAttackbar_1, the bar just bought.
                GameObject barObject = attackBarPanel.transform.Find("OptionsAttackbar_" + UserPrefs.AttackBarCounter).gameObject;
                barObject.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-filled");
                UpdateLabels();
            }
            else if (UserPrefs.totalCoins < Constants.AttackAddPrice)
            {
                // Reached only when coins are short, so the shortfall passed on is always
                // positive.
                PurchasePackage(Constants.AttackAddPrice-UserPrefs.totalCoins);
            }
        }
        else if (name.Equals("btn_EnergyPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (UserPrefs.totalCoins >= Constants.EnergyAddPrice && UserPrefs.EnergyBarCounter < 10)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
                // Same flow as attack: charge the current price, raise it by one increment, then
                // save the new level.
                UserPrefs.totalCoins -= Constants.EnergyAddPrice;
                Constants.EnergyAddPrice += Constants.PriceIncrement;
                UserPrefs.EnergyBarCounter++;
                UserPrefs.Save();
                if (UserPrefs.EnergyBarCounter == 10)
                   {
                   gameObject.SetActive(false);
                   }
                // Energy bars follow the same level-to-name rule, so reaching level 10 fills
                // OptionsEnergybar_10.
                GameObject barObject = energyBarPanel.transform.Find("OptionsEnergybar_" + UserPrefs.EnergyBarCounter).gameObject;
                barObject.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-filled");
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
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Health");
                UserPrefs.totalCoins -= Constants.HealthAddPrice;
                Constants.HealthAddPrice += Constants.PriceIncrement;
                UserPrefs.HealthBarCounter++;
                UserPrefs.Save();
                if (UserPrefs.HealthBarCounter == 10)
                   {
                   gameObject.SetActive(false);
                   }
                GameObject barObject = healthBarPanel.transform.Find("OptionsHealthbar_" + UserPrefs.HealthBarCounter).gameObject;
                barObject.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-filled");
                UpdateLabels();
            }
            else if (UserPrefs.totalCoins < Constants.HealthAddPrice)
            {
                PurchasePackage(Constants.HealthAddPrice - UserPrefs.totalCoins);
            }
        }
    }

    /// <summary>
    /// The labels show the prices held in Constants, so they are refreshed after every price change
    /// to match what the next click will charge.
    /// </summary>
    private void UpdateLabels()
    {
        healthPriceLabel.GetComponent<Text>().text = Constants.HealthAddPrice.ToString();
        attackPriceLabel.GetComponent<Text>().text = Constants.AttackAddPrice.ToString();
        energyPriceLabel.GetComponent<Text>().text = Constants.EnergyAddPrice.ToString();
    }

    private void InitializeBars()
    {
        // Bars 1 up to the saved counter get the filled sprite; a counter of 0 leaves every bar as
        // it is.
        for (int i = 1; i <= UserPrefs.AttackBarCounter; i++)
        {
            GameObject barObject = attackBarPanel.transform.Find("OptionsAttackbar_" + i).gameObject;
            barObject.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
        }
        for (int i = 1; i <= UserPrefs.EnergyBarCounter; i++)
        {
            GameObject barObject = energyBarPanel.transform.Find("OptionsEnergybar_" + i).gameObject;
            barObject.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
        }
        for (int i = 1; i <= UserPrefs.HealthBarCounter; i++)
        {
            GameObject barObject = healthBarPanel.transform.Find("OptionsHealthbar_" + i).gameObject;
            barObject.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
        }
    }
    /// <summary>
    /// Picks the smallest pack whose size is at least the shortfall: 3000 coins short gives the
    /// 8000 pack, exactly 2500 short gives the 2500 pack, and a shortfall over 40000 requests
    /// nothing.
    /// </summary>
    private void PurchasePackage(int requiredCoins)
    {
        if(requiredCoins<=2500)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins2500");
        }
        else if(requiredCoins<=8000)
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
}
