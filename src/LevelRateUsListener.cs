/*
 * Handles the rate-us prompt buttons, choosing by each button's object name: Never and Later close
 * the LevelLike prompt, and any other button reads a star count from its own name, lights that
 * many toggles in the stars panel, then opens a store page through RateUs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRateUsListener : MonoBehaviour
{
    private GameObject starsPanel;
	// Use this for initialization
	private void Start ()
	{
	    starsPanel = GameObject.FindWithTag("StarsPanel");
		if (name.Equals("btn_Never"))
		{
		    SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
	}

    public void BtnOnClick()
    {
        if (name.Equals("btn_Never"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS::Never");
            Destroy(GameObject.FindWithTag("LevelLike"));
            Constants.neverrateus = true;
            UserPrefs.isRatesUS = true;
            UserPrefs.Save();
        }
        else if(name.Equals("btn_Later"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS::Later");
            Destroy(GameObject.FindWithTag("LevelLike"));
            // Later only closes the prompt and returns GameManager to its previous game state; no
            // rated flag is set or saved here.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        }
        else
        {
            Invoke("RateUs", 0.5f);

            var s = name;
            // The last character of the name is the star count, so a name ending in 4 lights
            // Image1 through Image4; a non-digit gives -1 and lights no star.
            int stars = (int)char.GetNumericValue(s[s.Length - 1]);

            for (int i = 1; i <= stars; i++)
            {
                string eachstar = "Image" + i;
                starsPanel.transform.FindChild(eachstar).gameObject.GetComponent<Toggle>().isOn = true;
            }

            // The 0.6 s delay outlasts the 0.5 s Invoke above, so RateUs is called before the
            // prompt is destroyed; the flags set here are saved inside RateUs.
            Destroy(GameObject.FindWithTag("LevelLike"),0.6f);
            Constants.neverrateus = true;
            UserPrefs.isRatesUS = true;
        }
    }

    /// <summary>
    /// Both rated flags are set and saved whichever store link opens; Never saves them without one.
    /// </summary>
    private void RateUs()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS::Rate");
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.brilaro.trex.dinosaur.king");
        }
        else {
            Application.OpenURL("market://details?id=com.brilaro.trex.dinosaur.king");
        }

        UserPrefs.isRatesUS = true;
        Constants.neverrateus = true;
        UserPrefs.Save();
        Destroy(GameObject.FindWithTag("RateUs"));
        Resources.UnloadUnusedAssets();
    }
    void sendRateUsCall()
    {
        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.brilaro.trex.dinosaur.king");
    }

}
