/*
 * Logs the event name and its parameters, each shown as a key-value pair and joined by commas, to
 * the Unity console.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ValueAnalytics
{
    public static class AnalyticsManager
    {
        public static void LogEvent(string eventName, Dictionary<string, object> parameters)
        {
            Debug.Log("Analytics event " + eventName + " " + string.Join(", ", parameters));
        }
    }
}
