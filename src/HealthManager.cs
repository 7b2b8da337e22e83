/*
 * Applies damage to enemies through the Slider found in each enemy's children, which serves as its
 * health bar. Start picks the player's base attack and each enemy type's health from Constants;
 * reduceHealth lowers the bar by a fixed fraction for primary attacks or by a fraction derived
 * from type health and family counters for support attacks. killEnemy and delayedKillEnemy are
 * coroutines that disable the collider, sink the body below y -14 and destroy it; the remaining
 * methods read, zero, refill or hide the bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HealthManager : MonoBehaviour {

	#region member variables
	Slider enemyHealthBar;
	float healthBarValue;
	int playerBaseAttack;
	int supportBaseAttack;
	int attackBuffAttack;
	int type1AnimalHealth;
	int type2AnimalHealth;
	int type3AnimalHealth;
	float type1AttackCount;
	float type2AttackCount;
	float type3AttackCount;
	#endregion 
	// Use this for initialization
	void Start () {
		// A playerID outside 0 to 2 leaves playerBaseAttack at 0.
		if (UserPrefs.playerID == 0) {
			playerBaseAttack = Constants.wolfAttack [0]+3;
		}
		else if (UserPrefs.playerID == 1) {
			playerBaseAttack = Constants.wolfAttack [1]+4;
		}
		else if (UserPrefs.playerID == 2) {
			playerBaseAttack = Constants.wolfAttack [2]+5;
		}
		supportBaseAttack = 3;
		attackBuffAttack = 0;

		// Killable flags select far lower health, which makes each support hit in reduceHealth a
		// larger step.
		if (Constants.isType1Killable) {
			type1AnimalHealth = 330;
		} else {
			type1AnimalHealth = 1550;
		}
		if (Constants.isType2Killable) {
			type2AnimalHealth = 100;
		} else {
			type2AnimalHealth = 15000;
		}
		if (Constants.isType3Killable) {
			type3AnimalHealth = 1;
		} else {
			type3AnimalHealth = 100;
		} 
	}

	/// <summary>
	/// Reduces the health.
	/// </summary>
	/// <param name="enemy">Enemy game object to reduce health from.</param>
	/// <param name="attackFrom">Attacking mode. 0 - primary attack mode, 1 - support attack mode.</param>
	/// <param name="supportChildID">Support child ID. only applicable when attack from a support animal.</param>
	public void reduceHealth(GameObject enemy, int attackFrom,int supportChildID) {
		// An enemy without a slider, or with a bar at or below 0.02, takes no damage.
		if (enemy.GetComponentInChildren<Slider> () != null && enemy.GetComponentInChildren<Slider> ().value > 0.02f) {
			enemyHealthBar = enemy.GetComponentInChildren<Slider>();
			if (Variables.isAttackBuff) {
				attackBuffAttack = 10;
			}
			else {
				attackBuffAttack = 0;
			}
			if (enemy.CompareTag ("Type1Animal")) {
				if (attackFrom == 0) {
					healthBarValue = 0.2f;
				}
				else if (supportChildID == 1) {
					// The hit count is an integer division first: with attack 3 + 4 = 7, 330 / 7 =
					// 47, so the step is 1/47. A support hit with a child ID other than 1 or 2
					// keeps the previous hit's healthBarValue.
					healthBarValue = 1f/ (type1AnimalHealth/ (supportBaseAttack + UserPrefs.Family1Counter));
				}
				else if (supportChildID == 2) {
					healthBarValue = 1f/ (type1AnimalHealth/ (supportBaseAttack + UserPrefs.Family2Counter));
				}
			}
			else if (enemy.CompareTag ("Type2Animal")) {
				if (attackFrom == 0) {
					healthBarValue = 0.25f;
				}
				else if (supportChildID == 1) {
					healthBarValue = 1f/ (type2AnimalHealth/ (supportBaseAttack + UserPrefs.Family1Counter));
				}
				else if (supportChildID == 2) {
					healthBarValue = 1f/ (type2AnimalHealth/ (supportBaseAttack + UserPrefs.Family2Counter));
				}
			}
			else if (enemy.CompareTag ("Type3Animal")) {
				// Either mode removes half a full bar, so two hits empty it.
				if (attackFrom == 0) {
					healthBarValue = 0.5f;
				}
				else {
					healthBarValue = 0.5f;
				}
			}
			enemyHealthBar.value = enemyHealthBar.value - healthBarValue;
		}
	}


	public float getHealth(GameObject enemy) {
		return enemy.GetComponentInChildren<Slider> ().value;
	}

	public void instantEnemyDeath(GameObject enemy) {
		enemy.GetComponentInChildren<Slider> ().value = 0;
	}

	/// <summary>
	/// Scaling by deltaTime makes mode 0 refill 0.05 of the bar per second and mode 1 0.005; other
	/// modes do nothing.
	/// </summary>
	public void regenerateHealth(GameObject enemy, int regenerateMode) {
		enemyHealthBar = enemy.GetComponentInChildren<Slider> ();
		if (regenerateMode ==0) {
			enemyHealthBar.value += Time.deltaTime * 0.05f;
		}
		else if (regenerateMode ==1) {
			enemyHealthBar.value += Time.deltaTime * 0.005f;
		}
	}

	/// <summary>
	/// Kills the enemy.
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	public IEnumerator killEnemy(GameObject enemy) {
		GameObject.FindWithTag ("radar").GetComponent<RadarNew> ().setSearchFlag ();
		while (enemy.transform.position.y > -14f) {
			// The collider is turned off so the sinking body takes no more hits. It sinks 2.5
			// units per second down its local y until its world y reaches -14.
			enemy.GetComponent<BoxCollider> ().enabled = false;
			enemy.transform.Translate (0, -2.5f * Time.fixedDeltaTime, 0);	
			yield return new WaitForFixedUpdate ();		
		}
		yield return new WaitForSeconds(0.11f);
		Destroy (enemy);	
	}

	/// <summary>
	/// Waits 20 seconds and closes the eat panel before the same sink as killEnemy, disabling the
	/// collider once and destroying without the extra pause.
	/// </summary>
	public IEnumerator delayedKillEnemy(GameObject enemy) {
		yield return new WaitForSeconds (20);
		GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().hideEatPanel ();
		GameObject.FindWithTag ("radar").GetComponent<RadarNew> ().setSearchFlag ();
		enemy.GetComponent<BoxCollider> ().enabled = false;
		while (enemy.transform.position.y > -14f) {
			enemy.transform.Translate (0, -2.5f * Time.fixedDeltaTime, 0);	
			yield return new WaitForFixedUpdate ();			
		}
		Destroy (enemy);
	}

	/// <summary>
	/// Searches only direct children for one named Canvas; with none, healthBar stays null and the
	/// final call throws a NullReferenceException. The slider value is left unchanged.
	/// </summary>
	public void hideHealthBar(Transform enemy) {
		GameObject healthBar = null;
		foreach (Transform child in enemy) {
			if (child.name.Equals("Canvas")) {
				healthBar = child.gameObject;
				break;
			} 
		}
		healthBar.transform.FindChild ("HealthBar").GetComponent<CanvasGroup> ().alpha = 0;
	}
}
