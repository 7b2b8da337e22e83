/*
 * Respawns prey and power-up items after a delay. Callers pass a description of a removed object
 * to saveAnimalTransform or savePowerUpTransform. The copy is queued and a delayed check is
 * scheduled with Invoke; the check dequeues one entry and instantiates the matching prefab at the
 * stored place. Each save schedules its own check, so entries come out in save order, one per
 * check. Start must run before any save, because it creates the queues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnManager : MonoBehaviour
{
		
		/// <summary>
		/// Pending power-ups in first-in, first-out order, each waiting for its own scheduled
		/// PowerUpSpawnCheck.
		/// </summary>
		private Queue<PowerUpBO> powerUpSpawnPool;
		public GameObject lion;
		public GameObject bear;
		public GameObject zebra;
		public GameObject buffalo;
		public GameObject fox;
		public GameObject wolf;
		public GameObject deer;
		public GameObject hare;
		public GameObject rhino;
		public GameObject elephant;
		public GameObject stag;
		public GameObject sheep;
		public GameObject goat;
		public GameObject velociraptor;
		/// <summary>
		/// Replaced by a new object on every save, so queued entries never share an instance.
		/// </summary>
		private PowerUpBO powerUpTempObject;
		public GameObject attackBuffItem;
		public GameObject stealthItem;
		private float powerUpSpawnInterval;
		private float powerUpSpawnTimeStamp;
		private Queue<PreyBO> animalSpawnPool;
		private float animalSpawnInterval;
		private float animalSpawnTimeStamp;

		void Start()
		{
				// Set animal spawn Intervel
				animalSpawnPool = new Queue<PreyBO> ();
				animalSpawnTimeStamp = Time.time;
				// A respawn comes 60 seconds of scaled time after its save.
				animalSpawnInterval = 60f;
				//Set Power Up Spawn Intervel
				powerUpSpawnPool = new Queue<PowerUpBO>();
				powerUpTempObject = new PowerUpBO ();
				powerUpSpawnTimeStamp = Time.time;
				powerUpSpawnInterval = 60f;
		}
		void animalSpawnCheck()
		{
				// An empty queue makes the check do nothing.
				if (animalSpawnPool.Count != 0) {
						spawnAnimal (animalSpawnPool.Dequeue ());
				}
		}
		public void saveAnimalTransform(PreyBO animal)
		{	
				// A null argument still enqueues a copy holding PreyBO's default values, and still
				// schedules a check.
				PreyBO tempSpawnObject = new PreyBO();
				if (animal != null) {
						tempSpawnObject.animalID = animal.animalID;
						tempSpawnObject.animalPosition = animal.animalPosition;
						tempSpawnObject.animalRotation = animal.animalRotation;
						
				}
				animalSpawnPool.Enqueue (tempSpawnObject);
				// Each call gets its own delayed check. Two saves made 10 s apart spawn at 60 s
				// and at 70 s after the first save.
				Invoke ("animalSpawnCheck", animalSpawnInterval);
				
		}
		private void spawnAnimal(PreyBO animal)
		{			
				// Needs an object tagged "radar" that has a RadarNew component. The radar is
				// flagged before the prey is created.
				GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
				GameObject spawn = null;
				//Spawn Animal on dead position according to their index
				if (animal.animalID == 0) {
						
						// Every ID except 14 ignores the saved rotation and uses the identity
						// rotation. IDs 1, 6, 8 and 16 have no branch and create nothing.
						spawn = (GameObject)Instantiate (lion, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 2) {
						spawn = (GameObject)Instantiate (bear, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 3) {
						spawn = (GameObject)Instantiate (zebra, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 17) {
						spawn = (GameObject)Instantiate (velociraptor, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 4) {
						spawn = (GameObject)Instantiate (buffalo, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 5) {
						spawn = (GameObject)Instantiate (fox, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 7) {
						spawn = (GameObject)Instantiate (deer, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 9) {
						spawn = (GameObject)Instantiate (wolf, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 10) {
						spawn = (GameObject)Instantiate (hare, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 11) {
						spawn = (GameObject)Instantiate (rhino, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 12) {
						spawn = (GameObject)Instantiate (elephant, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 13) {
						spawn = (GameObject)Instantiate (stag, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 15) {
						spawn = (GameObject)Instantiate (sheep, animal.animalPosition, Quaternion.Euler (Vector3.zero));
				} else if (animal.animalID == 14) {
						spawn = (GameObject)Instantiate (goat, animal.animalPosition, animal.animalRotation);
				}

				
				// The new prey goes under the object tagged "AnimalSetup", which must exist in the
				// scene. An ID with no prefab above spawns nothing.
				if (spawn != null)
						spawn.transform.parent = GameObject.FindWithTag ("AnimalSetup").transform;
				
		}
		/// <summary>
		/// Finds the Burrow-tagged object nearest to the given transform. At least one must exist,
		/// because gos[0] is read without a check. Later candidates whose name equals the
		/// transform's own name are passed over. Example: distances 5, 3 and 8 give indexValue 1.
		/// </summary>
		public void spawnHareOrRatonClosestBurrow(Transform spawnTransform)
		{
				GameObject[] gos;
				gos = GameObject.FindGameObjectsWithTag("Burrow");
				float closestdistance=Vector3.Distance(gos[0].transform.position, spawnTransform.position);
				int indexValue=0;
				float distance;
				
				for(int i=1;i<gos.Length;i++){
						distance=Vector3.Distance(gos[i].transform.position, spawnTransform.position);
						if(distance<closestdistance && gos[i].gameObject.name!=spawnTransform.gameObject.name)
						{
								closestdistance=distance;
								indexValue=i;
						}
				}
				GameObject closestBurrow=gos[indexValue];	
				// With integer arguments the upper bound is exclusive, so the result is 0 or 1.
				int randomNumber=	Random.Range(0,2);
				if(randomNumber==0)
				{
						
				}
				else if(randomNumber==1)
				{
						
				}
				
		}
		
		void PowerUpSpawnCheck()
		{
				if (powerUpSpawnPool.Count!=0) {
						spawnPowerUp (powerUpSpawnPool.Dequeue());
				}
		}
		public void savePowerUpTransform(PowerUpBO power)
		{		
				// The argument must not be null, because its fields are read straight away.
				powerUpTempObject = new PowerUpBO ();
				powerUpTempObject.powerUpID = power.powerUpID;
				powerUpTempObject.powerUpPosition = power.powerUpPosition;
				powerUpTempObject.powerUpRotation = power.powerUpRotation;
										 
				powerUpSpawnPool.Enqueue (powerUpTempObject);
				
				// Uses the same 60-second delay as the animals, with one check per save.
				Invoke ("PowerUpSpawnCheck", powerUpSpawnInterval);
				
		}
		private void spawnPowerUp(PowerUpBO power)
		{
				// IDs other than 0 and 1 create nothing. Unlike prey, power-ups keep their saved
				// rotation and get no parent.
				if(power.powerUpID==0)
				{
						Instantiate(attackBuffItem,power.powerUpPosition,power.powerUpRotation);
				}
				else if(power.powerUpID==1)
				{
						Instantiate(stealthItem,power.powerUpPosition,power.powerUpRotation);
				}
		}
		
		
}
