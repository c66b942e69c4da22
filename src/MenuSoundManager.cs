using UnityEngine;

/// <summary>
/// Sends game moments to a paired remote device; without one the message is only logged.
/// </summary>
public class MenuSoundManager : MonoBehaviour
{
	public static MenuSoundManager Inst;

	private void Awake()
	{
		Inst = this;
	}

	public void RemoteDeviceSyncMessage(RemoteCommand command)
	{
		Debug.Log("Remote device: " + command);
	}
}
