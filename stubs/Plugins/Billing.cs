// Stand-in for app-store billing (in-app purchases) that StoreManager calls: no store is reached, so a
// purchase answers unpaid; only a test's own call to AnswerPaidForTest(true) makes it answer paid.
// Restore finds nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Billing {

	public static List<string> Requests = new List<string> ();
	static bool answerPaid;

	public static void AnswerPaidForTest (bool paid)
	{
		answerPaid = paid;
	}

	public static void Purchase (string productId, Action<string, bool> onResult)
	{
		Requests.Add (productId);
		Debug.Log ("Billing stand-in: purchase of " + productId + (answerPaid ? " answered paid (test)" : " answered unpaid (no store)"));
		if (onResult != null)
			onResult (productId, answerPaid);
	}

	public static void Restore (Action<string, bool> onResult)
	{
		Requests.Add ("restore");
		Debug.Log ("Billing stand-in: restore, nothing to restore");
	}
}
