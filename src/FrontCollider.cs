/*
 * Passes this object's trigger enter and exit events on to three sets of public callbacks, each
 * invoked only when set, and records every entering object in a queue that callers can peek and
 * clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FrontCollider : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; hidden in the Inspector but readable by other scripts.
    /// </summary>
    [HideInInspector] public BoxCollider box;
    public Action<Collider> onTriggerEnter, onTriggerExit;
    public Action<Collider> OnTriggerEnterCallBack, OnTriggerExitCallBack;
    public Action<Collider> OnTriggerEnterCallBackFirstParent, OnTriggerExitCallBackFirstParent;
    /// <summary>
    /// Objects that entered since the last RemoveQueue, oldest first.
    /// </summary>
    private readonly Queue<GameObject> colliderQueue = new Queue<GameObject>();
    private void Awake()
    {
        box = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Enqueued before the callbacks run, so a callback can already see this object through
        // GetColliderGameObject.
        colliderQueue.Enqueue(other.gameObject);
        onTriggerEnter?.Invoke(other);
        OnTriggerEnterCallBack?.Invoke(other);
        OnTriggerEnterCallBackFirstParent?.Invoke(other);
    }

    private void OnTriggerExit(Collider other)
    {
        // Exits remove nothing from the queue; only RemoveQueue empties it.
        onTriggerExit?.Invoke(other);
        OnTriggerExitCallBack?.Invoke(other);
        OnTriggerExitCallBackFirstParent?.Invoke(other);
    }

    public void RemoveQueue()
    {
        colliderQueue.Clear();
    }

    public GameObject GetColliderGameObject()
    {
        // Returns the oldest entry without removing it; on an empty queue, such as right after
        // RemoveQueue, Peek throws InvalidOperationException.
        return colliderQueue.Peek();
    }
}
