using UnityEngine;

/// <summary>
/// Analytics: design and business events go to the analytics service.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent (string eventName)
	{
		Analytics.DesignEvent (eventName);
	}

	public void LogBusinessEvent (int amount, string eventId, string currency, string receipt, string signature)
	{
		Analytics.BusinessEvent (amount, eventId);
	}
}
