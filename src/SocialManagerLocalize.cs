using UnityEngine;

/// <summary>
/// The tweet dialogue (on the object tagged "TweetField"): posts its text through Twitter.
/// </summary>
public class SocialManagerLocalize : MonoBehaviour
{
	public string tweetText = "I am hunting as the king of the wild! #WildTiger";
	// The dialogue to hide; when not set, the one this field sits in.
	public GameObject twitterDialogue;

	public void postTweet ()
	{
		Twitter.Post (tweetText);
		hideTwitterDialogue ();
	}

	public void hideTwitterDialogue ()
	{
		if (twitterDialogue != null) {
			twitterDialogue.SetActive (false);
		} else if (transform.parent != null) {
			transform.parent.gameObject.SetActive (false);
		} else {
			gameObject.SetActive (false);
		}
	}
}
