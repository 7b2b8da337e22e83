/*
 * Attaches a spinning stealth effect above the player, or above a support animal when the effect
 * object's name contains "Support". Awake sets the shared Variables.isStealth flag and LateUpdate
 * spins the effect while the flag holds. endStealth clears the flag and destroys the effect.
 */
using UnityEngine;

public class StealthEffectController : MonoBehaviour
{
	private GameObject player;
	private GameObject supportPlayer1;
	private GameObject supportPlayer2;
	private Transform effectTransform;
	
	private int rotationFactor;
	
	private int totalStealthTimer;
	private float currentStealthTimer;
	private float stealthDecrementRate;
	
	private void Awake ()
	{
		effectTransform = transform;
		rotationFactor = 15;
		totalStealthTimer = 10;
		stealthDecrementRate = 0.1f;
		currentStealthTimer = totalStealthTimer;
		Variables.isStealth = true;
	}
	
	private void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		
		if (UserPrefs.supportAnimal1) {
			supportPlayer1 = GameObject.FindWithTag ("SupportPlayer1");
		}

		if (UserPrefs.supportAnimal2) {
			supportPlayer2 = GameObject.FindWithTag ("SupportPlayer2");
		}

		// Each enabled support is checked for an existing support-effect clone. If both are
		// enabled and neither has one, the later assignment wins and the effect goes to support 2.
		if (effectTransform.name.Contains ("Support")) {
			if (UserPrefs.supportAnimal1 && supportPlayer1.transform.FindChild ("StealthEffectAlternativeSupport(Clone)") == null) {
				effectTransform.parent = supportPlayer1.transform;
			}

			if (UserPrefs.supportAnimal2 && supportPlayer2.transform.FindChild ("StealthEffectAlternativeSupport(Clone)") == null) {
				effectTransform.parent = supportPlayer2.transform;
			}
			
			// Support effects sit lower, at 0.3 above their parent, against 0.45 for the player.
			effectTransform.localPosition = new Vector3 (0, 0.3f, 0);
		} else {
			effectTransform.parent = player.transform;
			effectTransform.localPosition = new Vector3 (0, 0.45f, 0);
		}
	}
	
	private void LateUpdate ()
	{
		if (Variables.isStealth) {
			effectTransform.Rotate (rotationFactor * 2 * Time.deltaTime, rotationFactor * 4 * Time.deltaTime, 0);
		}
	}
	
	public void endStealth ()
	{
		Variables.isStealth = false;
		Destroy (gameObject);
	}
}
