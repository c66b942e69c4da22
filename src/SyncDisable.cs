/*
 * Fires a configured UnityEvent each time this component gets disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class SyncDisable : MonoBehaviour
{
	[SerializeField]
	private UnityEvent disableEvent;

	private void OnDisable()
	{
		disableEvent?.Invoke();
	}
}
