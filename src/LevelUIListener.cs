/*
 * Handles the buttons of two in-level dialogs. LevelExitListener mutes sound when a button of the
 * exit dialog starts; on click it restores sound and music according to UserPrefs, then resumes,
 * restarts or goes home. Each of those three paths resumes through the PauseResume component on
 * the object named Manager and destroys the dialog tagged LevelExit. LevelGameLikeListener closes
 * the dialog tagged RateUs and either returns to the previous game state or opens the LevelLike
 * prefab.
 */
using UnityEngine;

public class LevelExitListener : MonoBehaviour {

	GameObject manager;
	// Use this for initialization
	void Start () {
        // Sound stays muted while the dialog is up; BtnOnClick undoes this according to the saved
        // settings.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
        manager = GameObject.Find ("Manager");
		
		// Only the Cancel button's instance enables the background.
		if (this.gameObject.name.Equals ("btnCancel")) {
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
	}
	
	// Update is called once per frame
	void Update () {}

	public void BtnOnClick () {
        // Sound and music are restored before any branch, so this also runs for names that match
        // no branch.
        if (UserPrefs.isSound)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        }

        if (UserPrefs.isMusic)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
        }


        if (this.name.Equals("btn_Resume"))
		{
			manager.GetComponent<PauseResume>().resumeGame ();
			Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}

		else if (this.name.Equals ("btn_Restart")) {
            SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			manager.GetComponent<PauseResume>().resumeGame ();
			Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();

			Application.LoadLevel("env_t-rex_02");
		}

		else if (this.name.Equals ("btn_Home")) {
            SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();

            manager.GetComponent<PauseResume>().resumeGame ();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			Destroy (GameObject.FindWithTag ("LevelExit"));
			Resources.UnloadUnusedAssets();

			Application.LoadLevel ("MenuScene");

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        }
	}
}

public class LevelGameLikeListener : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void BtnOnClick()
    {

        if (this.name.Equals("btn_No"))
        {
            Destroy(GameObject.FindWithTag("RateUs"));
            // Declining returns to the state that was active before the dialog rather than to a
            // fixed one.
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
        }

        else if (this.name.Equals("btn_Yes"))
        {
            Destroy(GameObject.FindWithTag("RateUs"));
            Instantiate(Resources.Load("uGUIMenus/LevelLike"));
        }
    }
}
