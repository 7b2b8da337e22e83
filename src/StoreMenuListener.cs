/*
 * Runs the store menu. Start hides the remove-ads sprite when ads are already off and shows
 * UserPrefs.totalCoins in the tagged coins label. BtnOnClick is attached to each store button and
 * branches on the GameObject's name, either to request a purchase from GameManager or to close the
 * store, then refreshes the display. Unlock maps a purchased package id to a coin amount or, for
 * an empty id, turns ads off, and the label is redrawn from UserPrefs.totalCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreMenuListener : MonoBehaviour {

    private GameObject coinsLabel;
    private GameObject PurchasePanel;

    // Use this for initialization
    void Start () {

        // GameObject.FindWithTag only finds active objects, so after the sprite has been
        // deactivated this check is false here and in UpdateCoins.
        if (UserPrefs.isIgnoreAds && GameObject.FindWithTag("sprite_PurchaseAddRemove"))
        {
            GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
        }

        // Cached for the parameterless UpdateCoins, which every BtnOnClick call reaches, so Start
        // must have run first.
        coinsLabel = GameObject.FindWithTag("lbl_CoinsStoreMenu");
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

    }

	public void BtnOnClick()
	{
		SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND );

        // The action depends on this GameObject's name, so renaming a button in the scene changes
        // or removes what it does.
        if(this.name.Equals("btn_Package1"))
        {
            Debug.LogError("click package 1");
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins2500");
        }
        else if (this.name.Equals("btn_Package2"))
        {
            Debug.LogError("click package 2");
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins8000");
        }
        else if (this.name.Equals("btn_Package3"))
        {
            Debug.LogError("click package 3");
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins11000");
        }
        else if (this.name.Equals("btn_Package4"))
        {
            Debug.LogError("click package 4");
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins23500");
        }
        else if (this.name.Equals("btn_Package5"))
        {
            Debug.LogError("click package 5");
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wildtiger.coins40000");
        }
        else if (this.name.Equals("removAds"))
        {
            // An empty package id means ad removal, since Unlock routes string.Empty to Removeads.
            SingeltonBase<GameManager>.Instance.PurchasePackage(string.Empty);
        }
        else if (this.name.Equals("btn_Store"))
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage(string.Empty);
        }
        else if (this.name.Equals("btn_Back"))
		{
			// Destroy takes effect at the end of the frame, so this method still runs on to the
			// UpdateCoins call below.
			Destroy( GameObject.FindWithTag("StoreMenu") );
			Resources.UnloadUnusedAssets();

            // Returning to any state other than CRASHED or TIMEOVER also reopens the start menu.
            // After a crash or timeout, only the previous game state is restored.
            if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.CRASHED && SingeltonBase<GameManager>.Instance.GetPreviousGameState() != GameManager.GameState.TIMEOVER)
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());

                SingeltonBase<MenuManager>.Instance.StartMenu();
            }
            else
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
            }

        }
        UpdateCoins();
    }

    /// <summary>
    /// Looks the label up by tag on every call instead of using the cached coinsLabel, and always
    /// shows UserPrefs.totalCoins.
    /// </summary>
    public void UpdateCoins(int coins)
    {
        GameObject.FindWithTag("lbl_CoinsStoreMenu").GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
        Debug.Log("enter in purchase updated ");
    }


    public void Removeads()
    {
        UserPrefs.isIgnoreAds = true;
    }


    /// <summary>
    /// Unknown ids fall through with no effect. Two different coin ids both lead to
    /// UpdateCoins(40000).
    /// </summary>
    public void Unlock(string package)
    {
        Debug.Log("enter in purchase " + package);
        if (package == string.Empty)
        {
            Removeads();
        }
        else if (package == "com.brilaro.wildtiger.coins2500")
        {
            Debug.Log("enter in purchase package 1 ");
            UpdateCoins(2500);
        }
        else if (package == "com.brilaro.wildtiger.coins8000")
        {
            UpdateCoins(8000);
        }
        else if (package == "com.brilaro.wildtiger.coins11000")
        {
            UpdateCoins(11000);
        }
        else if (package == "com.brilaro.wildtiger.coins23500")
        {
            UpdateCoins(23500);
        }
        else if (package == "com.brilaro.wildtiger.coins40000")
        {
            UpdateCoins(40000);
        }
        else if (package == "com.brilaro.wildtiger.vgpcoins40000")
        {
            UpdateCoins(40000);
        }
    }

    /// <summary>
    /// Runs after every button press: it hides the remove-ads sprite once ads are off and redraws
    /// the coin total.
    /// </summary>
    public void UpdateCoins()
    {
        if (UserPrefs.isIgnoreAds && GameObject.FindWithTag("sprite_PurchaseAddRemove"))
        {
            GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
        }
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
    }

}
