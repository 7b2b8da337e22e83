/*
 * Lets the player eat a honeycomb over time. Entering the trigger shows the eat panel and
 * registers this comb with EventHandler, and getEaten starts or stops eating. Each LateUpdate
 * either shrinks the comb while feeding hunger, or slowly regrows it. Shrinking to 0.2 scale pays
 * coins and XP, hides the panel and destroys the comb.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoneyCombController : MonoBehaviour
{
	private EventHandler eventHandler;
	private Transform honeyCombTransform;
	private BoxCollider boxCollider;
	private Image eatProgressBar;
	private CanvasGroup eatButtonPanel;
	
	private float shrinkRate;
	private float growRate;
	private float colliderGrowthRate;
	
	public bool eatInProgress;
	/// <summary>
	/// Shared by all combs: it blocks getEaten everywhere, and any comb at full scale that is not
	/// being eaten resets it to false.
	/// </summary>
	private static bool isEaten;
	
	private void Start ()
	{
		eventHandler = GameObject.Find ("Manager").GetComponent<EventHandler> ();
		boxCollider = GetComponent<BoxCollider> ();
		honeyCombTransform = transform;
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup> ();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<Image> ();
		
		shrinkRate = 0.425f;
		growRate = 0.001f;
		colliderGrowthRate = 3;
		
		eatInProgress = false;
		isEaten = false;
	}
	
	private void LateUpdate ()
	{
		eatHoneyCombCheck ();
	}
	
	private void eatHoneyCombCheck ()
	{
		if (honeyCombTransform.localScale.x >= 1.0f && !eatInProgress) {
			isEaten = false;
		} else if (eatInProgress && honeyCombTransform.localScale.x > 0.1f) {
			// At 0.425 per second a full comb reaches 0.2 scale in about 1.9 seconds, while the
			// collider grows by 3 units per second in x and z and by 0.75 in y.
			honeyCombTransform.localScale -= new Vector3 (Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate);
			boxCollider.size += new Vector3 (Time.deltaTime * colliderGrowthRate, Time.deltaTime * colliderGrowthRate / 4, Time.deltaTime * colliderGrowthRate);
			// Called on every frame of eating, so the total hunger gained depends on the frame
			// rate.
			eventHandler.hungerGain (8f);
			if (honeyCombTransform.localScale.x <= 0.2f) {
				isEaten = true;
				giveExperience ();
			}
		} else {
			if (honeyCombTransform.localScale.x < 1.0f) {
				// Regrowth at 0.001 per second is slow: going from 0.1 back to 1.0 takes 900
				// seconds.
				honeyCombTransform.localScale += new Vector3 (Time.deltaTime * growRate, Time.deltaTime * growRate, Time.deltaTime * growRate);
			}
		}
	}
	
	/// <summary>
	/// Mode 0 starts eating and any other value stops it; the call is ignored while isEaten is set.
	/// </summary>
	public void getEaten (int mode)
	{
		if (!isEaten) {
			if (mode == 0) {
				eatInProgress = true;
			} else {
				eatInProgress = false;
			}
		}
	}
	
	private void giveExperience ()
	{
		eventHandler.SetExtraScore ("+" + 10.ToString () + "$");
		UserPrefs.totalCoins += 10;
		GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (2);
		eventHandler.SetExtraXP ("+" + 2.ToString () + "XP");
		eatButtonPanel.interactable = false;
		eatButtonPanel.alpha = 0;
		Destroy (gameObject);
	}
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player") && !eatInProgress) {
			// A comb shrunk to 0.1 or less no longer offers the eat panel.
			if (honeyCombTransform.localScale.x > 0.1f) {
				eatButtonPanel.interactable = true;
				eatButtonPanel.blocksRaycasts = true;
				eatButtonPanel.alpha = 1;
				eatProgressBar.fillAmount = 1;
				EventHandler.HoneyComb = gameObject;
			}
		}
	}
	
	private void OnTriggerExit (Collider other)
	{
		if (other.CompareTag ("Player")) {
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
		}
	}
}
