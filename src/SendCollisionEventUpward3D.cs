/*
 * Relays trigger enter and exit events to this object and its ancestors.
 */
using UnityEngine;

public class SendCollisionEventUpward3D : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		// Missing handlers raise no error.
		SendMessageUpwards("OnTriggerEnterFromChild", other, SendMessageOptions.DontRequireReceiver);
	}

	private void OnTriggerExit(Collider other)
	{
		SendMessageUpwards("OnTriggerExitFromChild", other, SendMessageOptions.DontRequireReceiver);
	}
}
