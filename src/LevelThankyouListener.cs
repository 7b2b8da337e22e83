/*
 * Closes the thank-you popup and unloads unused assets when its btn_Close button is clicked; that
 * button's Start also turns on the shared background through SubMenuManager.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelThankyouListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if(gameObject.name.Equals("btn_Close"))
        {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public Text CoinsReward;

    public void BtnOnClick()
    {
        if (name.Equals("btn_Close"))
        {
            Destroy(GameObject.FindWithTag("LevelThankyou"));
            Resources.UnloadUnusedAssets();
        }

    }
}
