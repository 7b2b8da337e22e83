// Stand-in for the analytics SDK that GAManager forwards to: keeps and logs design and business events.
using System.Collections.Generic;
using UnityEngine;

public static class Analytics {

	public static List<string> Events = new List<string> ();

	public static void DesignEvent (string name)
	{
		Events.Add (name);
		Debug.Log ("Analytics stand-in: design event " + name);
	}

	public static void BusinessEvent (int amount, string id)
	{
		Events.Add ("Business:" + id + ":" + amount);
		Debug.Log ("Analytics stand-in: business event " + id + " amount " + amount);
	}
}
