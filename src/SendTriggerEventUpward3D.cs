/*
 * Raises the enter or exit UnityEvent whenever any collider enters or leaves this object's
 * trigger, without checking what the collider is.
 */
using UnityEngine;
using UnityEngine.Events;

public partial class SendTriggerEventUpward3D : MonoBehaviour
{
	public UnityEvent OnPlayerBaseEnterTrigger;
	public UnityEvent OnPlayerBaseExitTrigger;

	private void OnTriggerEnter(Collider other)
	{
		this.OnPlayerBaseEnterTrigger.Invoke();
	}

	private void OnTriggerExit(Collider other)
	{
		this.OnPlayerBaseExitTrigger.Invoke();
	}
}
