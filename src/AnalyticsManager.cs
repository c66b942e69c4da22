/*
 * Exposes the last-awakened instance; LogEvent writes "name: parameter" to the Unity console log.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void LogEvent(string eventName, string parameter)
    {
        Debug.Log(eventName + ": " + parameter);
    }
}
