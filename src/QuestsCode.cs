/*
 * Holds animal-name-to-code pairs, filled in Start, and looks codes up by object name.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestsCode : MonoBehaviour {

	private Dictionary<string, int> codes;

	// Use this for initialization
	void Start () {
		codes = new Dictionary<string, int>();
		populateCodes ();
	}

	/// <summary>
	/// Add throws on a repeated key, so every name here must be unique.
	/// </summary>
	void populateCodes(){
		codes.Add ("Rhino", 7);
		codes.Add ("Elephant", 13);
		codes.Add ("Bear", 5);
		codes.Add ("Lion", 9);
		
		codes.Add ("Fox", 6);
		codes.Add ("Buffalo", 11);
		codes.Add ("Wolf", 8);
		
		codes.Add ("Deer", 4);
		codes.Add ("Stag", 12);
		codes.Add ("Goat", 17);
		
		codes.Add ("Sheep", 14);
		codes.Add ("Hare", 15);
		codes.Add ("Zebra", 16);
		codes.Add ("MightyBear", 20);
		codes.Add ("MightyVelociraptor", 22);
		
		codes.Add ("Velociraptor", 21);
		codes.Add ("Sabertooth", 19);
	}

	/// <summary>
	/// Removes the first "(Clone)": "Bear(Clone)" becomes "Bear" and returns 5. An unknown name
	/// throws KeyNotFoundException, and a call before Start finds codes null.
	/// </summary>
	public int getAnimalCode(string key){
		string toRemove = "(Clone)";
		int index = key.IndexOf(toRemove);
		string animalName = (index < 0) ? key : key.Remove(index, toRemove.Length);
		return codes [animalName];
	
	}
}
