using UnityEngine;

/// <summary>
/// Shows a star rating from the tapped button and then opens the store page for the app.
/// </summary>
public class RateUsContoller : MonoBehaviour {
	GameObject filledStarsPanel, emptyStarsPanel;

	// Use this for initialization
	void Start () {
		filledStarsPanel = GameObject.Find("FilledStars");
		emptyStarsPanel = GameObject.Find("EmptyStars");
	}

	// Update is called once per frame
	void Update () {
	}

	public void BtnOnClick()
	{
		// The button object's own name carries the rating, so the last character must be a digit
		// and child objects Image1 to ImageN must exist in both panels.
		string name = this.name;
		//This is to get the last character of the name, cause the name of the palette are : 1star, 2star, ... ,5star
		int buttonId = (int)char.GetNumericValue(name[name.Length-1]); // ex: 3
		for (int  i=1 ; i<=buttonId ; i++){

			string tmpName="Image"+i;
			GameObject filledStar = filledStarsPanel.transform.FindChild(tmpName).gameObject;
			filledStar.SetActive(true);
		}
		// Hides the same empty stars that were just shown filled, so stars 1 to N swap over.
		for (int  i=1 ; i<=buttonId ; i++){
			
			string tmpName="Image"+i;
			GameObject emptyStar = emptyStarsPanel.transform.FindChild(tmpName).gameObject;
			emptyStar.SetActive(false);
		}
		// The store opens 0.5 s later, while the flag below is set at once.
		Invoke ("RateUs", 0.5f);
		Constants.neverrateus = true;
	}

	void RateUs()
	{
		GAManager.Instance.LogDesignEvent("RateUS::Rate");
		if(UserPrefs.isAmazonBuild){
			Application.OpenURL("amzn://apps/android?p=com.brilaro.trex.dinosaur.king");
		}else{
			Application.OpenURL("market://details?id=com.brilaro.trex.dinosaur.king");
		}
		UserPrefs.isRatesUS = true;
		Destroy(GameObject.FindWithTag("RateUs"));
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
	}
	
	void sendRateUsCall()
	{
		Debug.Log ("sendRateUsCall");
		Application.OpenURL("market://details?id=com.brilaro.trex.dinosaur.king");
	}
}
