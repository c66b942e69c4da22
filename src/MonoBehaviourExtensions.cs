using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtensions
{
    /// <summary>
    /// Runs the action at the end of the current frame, on the behaviour's coroutine.
    /// </summary>
    public static Coroutine LateCallFrameEnd(this MonoBehaviour behaviour, Action action)
    {
        return behaviour.StartCoroutine(FrameEnd(action));
    }

    private static IEnumerator FrameEnd(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }
}
