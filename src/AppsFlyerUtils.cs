using UnityEngine;

/// <summary>
/// Game analytics events; without an analytics backend each event is logged.
/// </summary>
public static class AppsFlyerUtils
{
	public static void SendLevelProgress(string eventName, int level)
	{
		Debug.Log("Analytics: " + eventName + " " + level);
	}

	public static void SendEvent(string eventName, AFInAppEvents.WithSpecialParameter parameter)
	{
		Debug.Log("Analytics: " + eventName);
	}
}
