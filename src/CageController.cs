/*
 * Breaks a cage after repeated hits and rewards freeing the wolf inside. getHit counts down
 * endurance, and on the breaking hit it spawns smoke, hides the cage and throws out four pieces.
 * It then frees the child wolf that matches UserPrefs.playerID, grants coins and XP through the
 * Manager-tagged object, and destroys the cage five seconds later.
 */
using UnityEngine;

public class CageController : MonoBehaviour
{
	private GameObject smokeEffect;
	
	private int endurance;
	private bool isDestroyed;
	
	private void Start ()
	{
		smokeEffect = (GameObject)Resources.Load ("Effects/WolfSelectionSmokeEffect");
		
		// The first two hits only decrement this, so it is the third hit that breaks the cage.
		endurance = 2;
		isDestroyed = false;
	}
	
	public void getHit ()
	{
		// Once set, further hits during the five seconds before removal do nothing.
		if (!isDestroyed) {
			if (endurance > 0) {
				endurance--;
			} else {
				isDestroyed = true;
				Instantiate (smokeEffect, transform.position, smokeEffect.transform.rotation);
				// The collider and meshes are switched off rather than destroyed, so the object
				// lingers invisibly until the delayed Destroy.
				GetComponent<BoxCollider> ().enabled = false;
				transform.FindChild ("iron_cage").GetComponent<MeshRenderer> ().enabled = false;
				transform.FindChild ("door").GetComponent<MeshRenderer> ().enabled = false;
			
				// The four pieces spawn 4 units up and 2 units out along +x, -x, +z and -z.
				Vector3 pos = new Vector3 (transform.position.x + 2f, transform.position.y + 4f, transform.position.z);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), pos, Quaternion.identity);
			
				pos = new Vector3 (transform.position.x - 2f, transform.position.y + 4f, transform.position.z);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), pos, Quaternion.identity);
			
				pos = new Vector3 (transform.position.x, transform.position.y + 4f, transform.position.z + 2.0f);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), pos, Quaternion.identity);
			
				pos = new Vector3 (transform.position.x, transform.position.y + 4f, transform.position.z - 2f);
				Instantiate (Resources.Load ("EnvrionmentRelated/CagePiece"), pos, Quaternion.identity);
			
				// The branches differ only in which child is freed; a playerID other than 0, 1 or
				// 2 frees no wolf and gives no reward.
				if (UserPrefs.playerID == 0) {
					transform.FindChild ("OriginalWolf").GetComponent<CageTrappedAnimal> ().setAnimalFree ();
					GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraScore ("+" + 20.ToString () + "$");
					UserPrefs.totalCoins += 20;
					GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (10);
					GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraXP ("+" + 10.ToString () + "XP");
					// Progress on objective 17 is reported only while quest 3 or 11 is current.
					if (ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
						GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ().updateQuest (17);
					}
				} else if (UserPrefs.playerID == 1) {
					transform.FindChild ("BigWolf").GetComponent<CageTrappedAnimal> ().setAnimalFree ();
					GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraScore ("+" + 20.ToString () + "$");
					UserPrefs.totalCoins += 20;
					GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (10);
					GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraXP ("+" + 10.ToString () + "XP");
					if (ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
						GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ().updateQuest (17);
					}
				} else if (UserPrefs.playerID == 2) {
					transform.FindChild ("RoboticWolf").GetComponent<CageTrappedAnimal> ().setAnimalFree ();
					GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraScore ("+" + 20.ToString () + "$");
					UserPrefs.totalCoins += 20;
					GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (10);
					GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().SetExtraXP ("+" + 10.ToString () + "XP");
					if (ExperienceManager.currentQuest == 3 || ExperienceManager.currentQuest == 11) {
						GameObject.FindWithTag ("Manager").GetComponent<QuestManager> ().updateQuest (17);
					}
				}
			
				Destroy (gameObject, 5f);
			}
		}
	}
}
