using UnityEngine;
using UnityEngine.UI;

public class TipLoader : MonoBehaviour {
	//for showing Randamised Tips on the UI
	public Text lbl_Tip;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the max, so every tip can show; ran + 1 stays valid while
		// there are two or more tips.
		int ran = Random.Range(0, Constants.tips.Length);
		//skip the first tip if the support animal has been unlocked already
		if(UserPrefs.supportAnimal1 && ran == 0){
			ran++;
		}
		lbl_Tip.text = Constants.tips[ran];
	}
	
	// Update is called once per frame
	void Update () {}
}
