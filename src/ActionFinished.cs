using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A coroutine step that runs its action once and is then finished.
/// </summary>
public class ActionFinished : IEnumerator
{
    private readonly Action action;
    private bool done;

    public ActionFinished(Action action)
    {
        this.action = action;
    }

    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        if (!done)
        {
            done = true;
            action();
        }
        return false;
    }

    public void Reset()
    {
    }

    public Coroutine CarryMe(MonoBehaviour owner)
    {
        return owner.StartCoroutine(this);
    }
}
