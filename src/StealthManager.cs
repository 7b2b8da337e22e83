using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stealth charges (UserPrefs.stealthCounter, shown on the label tagged "lbl_StealthCounter")
/// and the stealth itself: the stealth effect is put on the player (and on each unlocked support
/// animal) and ended after stealthTime seconds.
/// </summary>
public class StealthManager : MonoBehaviour
{
	// Prefab with a StealthEffectController; it turns Variables.isStealth on.
	public GameObject stealthEffect;
	// Prefab named "StealthEffectAlternativeSupport" for the support animals.
	public GameObject stealthEffectSupport;
	public float stealthTime = 10f;

	private const int maxStealthCount = 5;

	void Start ()
	{
		displatytStealthLabelCount ();
	}

	public void turnStealthOn ()
	{
		Variables.isStealth = true;
		if (stealthEffect != null) {
			Instantiate (stealthEffect);
		}
		if (stealthEffectSupport != null) {
			if (UserPrefs.supportAnimal1) {
				Instantiate (stealthEffectSupport);
			}
			if (UserPrefs.supportAnimal2) {
				Instantiate (stealthEffectSupport);
			}
		}
		Invoke ("turnStealthOff", stealthTime);
	}

	void turnStealthOff ()
	{
		foreach (StealthEffectController effect in FindObjectsOfType<StealthEffectController> ()) {
			effect.endStealth ();
		}
		Variables.isStealth = false;
	}

	public void decrementStealthCount ()
	{
		if (UserPrefs.stealthCounter > 0) {
			UserPrefs.stealthCounter--;
			UserPrefs.Save ();
		}
	}

	public void incrementStealhCount ()
	{
		if (UserPrefs.stealthCounter < maxStealthCount) {
			UserPrefs.stealthCounter++;
			UserPrefs.Save ();
		}
	}

	public void displatytStealthLabelCount ()
	{
		GameObject label = GameObject.FindWithTag ("lbl_StealthCounter");
		if (label != null) {
			label.GetComponent<Text> ().text = UserPrefs.stealthCounter.ToString ();
		}
	}
}
