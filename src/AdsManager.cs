using UnityEngine;

/// <summary>
/// Interstitial ads through the ad network, none once the player has removed ads.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
	public void DisplayAd ()
	{
		if (!UserPrefs.isIgnoreAds) {
			AdNetwork.ShowInterstitial ();
		}
	}

	public void RequestForMopubAd ()
	{
		if (!UserPrefs.isIgnoreAds) {
			AdNetwork.RequestInterstitial ();
		}
	}

	public void ShowMopubAdOnLevelEnd ()
	{
		DisplayAd ();
	}

	public void removeAds ()
	{
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save ();
	}
}
