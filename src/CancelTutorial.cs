using UnityEngine;

/// <summary>
/// Holds back the quest callout while the tutorial runs and shows it once the tutorial is done.
/// </summary>
public class CancelTutorial : MonoBehaviour
{
	private GameObject questPanel;

	public void setQuestPanel (GameObject panel)
	{
		questPanel = panel;
	}

	void Update ()
	{
		if (questPanel != null && UserPrefs.tutorialDone) {
			questPanel.GetComponent<QuestPanelCalloutController> ().showCallout ();
			questPanel = null;
		}
	}
}
