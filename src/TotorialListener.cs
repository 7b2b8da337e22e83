/*
 * Shows a timed challenge offer for the current level and handles its three buttons. Each button
 * destroys the parent popup, unloads unused assets and returns GameManager to GAMEPLAY.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotorialListener : MonoBehaviour {

    public Text challengeText;

    // Use this for initialization
    void Start () {
        // Episode and level are one-based, hence the minus-one indices. A level time of 90 gives
        // the text "70".
        string time = (Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] - 20f).ToString();
        this.challengeText.GetComponent<Text>().text = "Complete this levele in "+ time +" seconds without any fault to earn bonus points.";
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Close and Reject leave Constants.ChallengeState false. Only Accept sets it to true, and
	/// first takes 20 seconds off through AddTime(-20f), matching the figure shown in Start.
	/// </summary>
	void OnClick() 
	{
		if( this.name.Equals("CloseBtn") )
		{ 
			Destroy( transform.parent.gameObject );
			Resources.UnloadUnusedAssets();

	        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND , GameManager.GameState.GAMEPLAY );
            Constants.ChallengeState = false;
        }
        else if (this.name.Equals("AcceptBtn"))
		{ 
            SingeltonBase<GameManager>.Instance.AddTime(-20f); 
            Constants.ChallengeState = true;
            Destroy( transform.parent.gameObject );
			Resources.UnloadUnusedAssets();

	        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND , GameManager.GameState.GAMEPLAY );
		}
        else if (this.name.Equals("RejectBtn"))
        {
            Debug.LogError("Challenge Rejected");
            Destroy(transform.parent.gameObject);
            Resources.UnloadUnusedAssets();

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

            Constants.ChallengeState = false;

        }

    }
}
