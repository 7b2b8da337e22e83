/*
 * Handles the buy-stealth popup buttons. A single BtnOnClick serves every button and branches on
 * the name of the GameObject it sits on. Buying spends coins and adds stealth uses when the player
 * can afford it, and otherwise starts an in-app coin purchase. Buying, the ad button and cancel
 * all close the popup by destroying the object tagged BuyMoreStealth.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;
using System;

public class StealthMenuListener : MonoBehaviour
{
	private GameObject stealthPrice;
	private GameObject stealthCounter;

	// Use this for initialization
	void Start ()
	{
		stealthCounter = GameObject.FindWithTag ("lbl_StealthCounter");
		stealthPrice = GameObject.FindWithTag ("lbl_StealthPrice");
		stealthPrice.GetComponent<Text> ().text = Constants.stealthPrice.ToString ();
	}

	public void BtnOnClick ()
	{
		// A GameObject whose name matches none of the three buttons does nothing, not even play
		// the click sound.
		if (name.Equals ("btn_Buy")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			if (UserPrefs.totalCoins >= Constants.stealthPrice) {
				UserPrefs.totalCoins -= Constants.stealthPrice;
				UserPrefs.stealthCounter += Constants.stealthReward;
				// The counter label is refreshed only after the saved totals change.
				UserPrefs.Save ();
				stealthCounter.GetComponent<Text> ().text = UserPrefs.stealthCounter.ToString ();
				Close ();
			} else {
				// The shortfall, not the full price, is what picks the coin pack.
				PurchasePackage (Constants.stealthPrice - UserPrefs.totalCoins);
			}
		} else if (name.Equals ("btn_Ad")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd ();
			Close ();
		} else if (name.Equals ("btn_Cancel")) {
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			Close ();
		}
	}

	private void PurchasePackage (int requiredCoins)
	{
		// The tiers pick the smallest pack that covers the shortfall; for example, 3000 missing
		// coins selects the 8000 pack, and a shortfall above 40000 buys nothing.
		if (requiredCoins <= 2500) {
			SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins2500");
		} else if (requiredCoins <= 8000) {
			SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins8000");
		} else if (requiredCoins <= 11000) {
			SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins11000");
		} else if (requiredCoins <= 23500) {
			SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins23500");
		} else if (requiredCoins <= 40000) {
			SingeltonBase<GameManager>.Instance.PurchasePackage ("com.brilaro.wildtiger.coins40000");
		}
	}

	private void Close ()
	{
		Destroy (GameObject.FindWithTag ("BuyMoreStealth"));
		Resources.UnloadUnusedAssets ();
	}
}
