using UnityEngine;

public class EffectsManager : MonoBehaviour
{
	/* Begin: Quest Panel Effect Variables */
	public GameObject[] questPanelGlitterEffect;
	private GameObject questPanel;
	private Vector3 tempPos;
	private float val;
	/* End: Quest Panel Effect Variables */

	// Use this for initialization
	void Start ()
	{
		questPanel = GameObject.FindWithTag ("QuestPanel");
		tempPos = GameObject.FindWithTag ("QuestPanel").transform.position;
		// Half the quest panel's width is cached here.
		val = questPanel.GetComponent<RectTransform> ().rect.width / 2f;
	}

	void LateUpdate ()
	{

	}

	public void instantiateQuestPanelEffect ()
	{
	}

	private void disableQuestPanelEffect ()
	{
	}
}
