/*
 * Forwards a named event with an empty parameter dictionary to AppsFlyerHelper.SendEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class Net : MonoBehaviour
{
    public static Net _Current;

    private void Awake()
    {
        _Current = this;
    }

    public void SendAFEvent(string eventName)
    {
        AppsFlyerHelper.SendEvent(eventName, new Dictionary<string, string>());
    }
}
