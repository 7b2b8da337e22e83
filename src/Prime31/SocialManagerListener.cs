/*
 * Drives the tweet dialogue's buttons and the main menu behind it: one component is placed on
 * several buttons and branches on its own GameObject name. When the cancel button starts, the
 * seven main menu buttons are disabled shortly after. Posting or cancelling restores sound and
 * music from saved preferences, plays a click and re-enables those buttons.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

namespace Prime31{
public class SocialManagerListener:MonoBehaviour{

	// Use this for initialization
	void Start () {
		if(gameObject.name.Equals("btnCancelTweet")){
			// Invoke finds the method by its name string, so renaming DisableMenu silently stops
			// this call; it runs 0.1 s of scaled time later.
			Invoke("DisableMenu", 0.1f);
		}

	}

	public void DisableMenu(){
		// Without an object tagged MainMenu the call does nothing.
		if(GameObject.FindGameObjectWithTag("MainMenu")!=null)
		{
			GameObject.Find("btn_Facebook").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Twitter").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Settings").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_MoreGames").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Restore").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Play").GetComponent<Button>().interactable = false;
			GameObject.Find("btn_Pack").GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// Turns the same seven buttons back on by name, with no MainMenu check, so each named button
	/// must be findable when this runs.
	/// </summary>
	void EnableMenu(){
		GameObject.Find("btn_Facebook").GetComponent<Button>().interactable = true;
		GameObject.Find("btn_Twitter").GetComponent<Button>().interactable = true;
		GameObject.Find("btn_Settings").GetComponent<Button>().interactable = true;
		GameObject.Find("btn_MoreGames").GetComponent<Button>().interactable = true;
		GameObject.Find("btn_Restore").GetComponent<Button>().interactable = true;
		GameObject.Find("btn_Play").GetComponent<Button>().interactable = true;
		GameObject.Find("btn_Pack").GetComponent<Button>().interactable = true;
	}
	/// <summary>
	/// Wired to button clicks; the branch is chosen by this GameObject's name, so a button with any
	/// other name does nothing.
	/// </summary>
	public void BtnOnClick(){
		if(name.Equals("btn_Twitter"))
		{
			Application.OpenURL("http://www.twitter.com/Brilaro");
		}
	
		else if(name.Equals("btnPostTweet")) {
			SocialManagerLocalize s = GameObject.FindWithTag("TweetField").GetComponent<SocialManagerLocalize>();		
			s.postTweet();
			// Sound and music are unmuted only if the saved preferences have them on, then the
			// click sound plays; cancel repeats this sequence.
			if(UserPrefs.isSound)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			}
			if(UserPrefs.isMusic)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			// Undoes the disabling done when the cancel button started.
			EnableMenu();
		}
		
		else if(name.Equals("btnCancelTweet")){
			SocialManagerLocalize s = GameObject.FindWithTag("TweetField").GetComponent<SocialManagerLocalize>();
			s.hideTwitterDialogue();
			if(UserPrefs.isSound)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
			}
			if(UserPrefs.isMusic)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			EnableMenu();
		}
	}
}
}
