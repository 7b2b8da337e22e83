// Stand-in for the ad network SDK (interstitial ads) that AdsManager calls: counts and logs, shows nothing.
using UnityEngine;

public static class AdNetwork {

	public static int Requested, Shown;

	public static void RequestInterstitial ()
	{
		Requested++;
		Debug.Log ("AdNetwork stand-in: interstitial requested");
	}

	public static void ShowInterstitial ()
	{
		Shown++;
		Debug.Log ("AdNetwork stand-in: interstitial would show now (nothing is shown)");
	}
}
