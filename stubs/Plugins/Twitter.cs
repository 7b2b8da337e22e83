// Stand-in for the Twitter plug-in that SocialManagerLocalize posts through: not signed in, so a post is
// refused and logged.
using UnityEngine;

public static class Twitter {

	public static bool Post (string text)
	{
		Debug.Log ("Twitter stand-in: not signed in, post refused: " + text);
		return false;
	}
}
