/*
 * Points a hint arrow at the nearest rigidbody whose name matches an active quest objective. Start
 * caches the scene's rigidbodies and fills a table from objective id to a name fragment.
 * EnableHintArrow rescans the rigidbodies and picks the match closest to the tagged player, and
 * LateUpdate keeps the arrow turned toward that pick every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowController : MonoBehaviour
{
	private GameObject arrow;
	private GameObject currTarget;
	private GameObject player;
	private Rigidbody[] animals;
	private Dictionary<int, string> targets;
	// Use this for initialization
	void Start ()
	{
		arrow = gameObject;
		animals = FindObjectsOfType<Rigidbody> ();
		player = GameObject.FindWithTag ("Player");
		targets = new Dictionary<int, string> ();
		populateObjectiveDictionary ();
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		if (arrow != null && currTarget != null) {
			arrow.transform.LookAt (currTarget.transform.position); 
		}
	}

	//Maps the distance of nearest active quest target from player.
	public void EnableHintArrow (List<int> objectives)
	{
		// Acts as a search radius: matches 1000 units or farther away are never picked, and if
		// nothing closer is found the previous target stays.
		float nearestDistance = 1000f;
		if (ExperienceManager.currentQuest >= 0) {
			// Rescanned on each call so that bodies spawned or destroyed since Start are seen.
			animals = FindObjectsOfType<Rigidbody> ();
			string hnt; 
			for (int j = 0; j < objectives.Count; j++) {
				hnt = getObjectiveName (objectives [j]);
				for (int i = 0; i < animals.Length; i++) {
					// Substring match, so the fragment "Bear" also matches a body named with
					// "MightyBear".
					if (animals [i].name.Contains (hnt)) {
						if (!player) {
							player = GameObject.FindWithTag ("Player");
						}
						float distance = Vector3.Distance (player.transform.position, animals [i].transform.position);
						if (distance < nearestDistance) {
							currTarget = animals [i].gameObject;
							nearestDistance = distance;
						}
					}
				}
			}
		}
	}

	//Populating the objectives and associating it with the respective
	//animal prefab names.
	void populateObjectiveDictionary ()
	{
		targets.Add (4, "Deer");
		targets.Add (5, "Bear");
		targets.Add (6, "Fox");
		targets.Add (7, "Rhino");
		targets.Add (8, "Wolf");
		targets.Add (9, "Lion");
		targets.Add (12, "Stag");
		targets.Add (13, "Elephant");
		targets.Add (11, "Buffalo");
		targets.Add (14, "Sheep");
		targets.Add (15, "Hare");
		targets.Add (17, "Goat");
		targets.Add (20, "MightyBear");
		targets.Add (21, "Velociraptor");
		targets.Add (18, "Carrion");
		targets.Add (19, "Sabertooth");
		targets.Add (16, "Zebra");

	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for an objective id missing from the
	/// table.
	/// </summary>
	string getObjectiveName (int key)
	{
		return targets [key];
	}
}
