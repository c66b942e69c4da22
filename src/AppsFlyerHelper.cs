/*
 * Passes an event name and its string values straight to the AppsFlyer SDK's sendEvent.
 */
using System.Collections.Generic;
using AppsFlyerSDK;

public static class AppsFlyerHelper
{
    public static void SendEvent(string eventName, Dictionary<string, string> values)
    {
        AppsFlyer.sendEvent(eventName, values);
    }
}
