/*
 * Logs a level-lost line, skipped when the message is null or empty.
 */
using UnityEngine;

public class UIOverlayManager
{
	public static UIOverlayManager Instance = new UIOverlayManager();

	public void LogFailureInfo(int level, string message)
	{
		if (!string.IsNullOrEmpty(message))
			Debug.Log("Level " + level + " lost: " + message);
	}
}
