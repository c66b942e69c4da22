/*
 * Invokes the inspector-assigned enableEvent each time the object becomes enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableEvent : MonoBehaviour
{
    [SerializeField] UnityEvent enableEvent;

    private void OnEnable()
    {
        enableEvent?.Invoke();
    }
}
