/*
 * Handles two quest panel buttons, hiding or showing the description panel through the
 * QuestUIListener on the object tagged QuestPanel. When hiding, it shows an ad for every quest
 * other than 1. It also opens the pending unlock menu when Unlock_menu is set.
 */
using UnityEngine;

public class DestroyQuestDetailPanel : MonoBehaviour {

	private Animator anim;
	private int adCount = 0;	

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();

	}

	public void  onBtnClick(){
		adCount++;
		if(ExperienceManager.currentQuest != 1){
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			// A second ad follows three seconds later through LoadNextAd.
			Invoke("LoadNextAd", 3.0f);
		}
		GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().HideDescriptionPanel();
	
		if(GetComponent<InstantiatePendingMenu>().Unlock_menu){
			GetComponent<InstantiatePendingMenu>().instantiateUnlockMenu();
		}
	}

	public void onShowPanelClick(){
	
	GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().ShowDescriptionPanel();
	}

	private void LoadNextAd(){
		SingeltonBase<AdsManager>.Instance.DisplayAd();
	}
}
