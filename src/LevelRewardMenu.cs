using UnityEngine;

public class LevelRewardMenu : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        Debug.Log(this);
        // Only the OK button reacts: it closes the reward menu, then quits.
        if (gameObject.name.Equals("btnOk"))
        {
            Destroy(GameObject.FindWithTag("RewardMenu"));
            Application.Quit();
        }
    }

}
