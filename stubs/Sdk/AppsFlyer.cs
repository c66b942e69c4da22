// Stand-in for the AppsFlyer SDK: event names, and events written to the log (no network).
using System.Collections.Generic;
using UnityEngine;

namespace AppsFlyerSDK
{
	public class AFInAppEvents
	{
		public const string OPENED_FROM_PUSH_NOTIFICATION = "af_opened_from_push_notification";
	}

	public class AppsFlyer
	{
		public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
		{
			Debug.Log("AppsFlyer event " + eventName + (eventValues == null ? "" : " " + string.Join(", ", eventValues)));
		}
	}
}

public class AFInAppEvents
{
	public const string LEVEL = "af_level";
	public const string LEVEL_ACHIEVED = "af_level_achieved";
	public const string PET_REVIVE = "pet_revive";

	public class WithSpecialParameter
	{
		public readonly string name;
		public readonly string value;

		public WithSpecialParameter(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
	}
}
