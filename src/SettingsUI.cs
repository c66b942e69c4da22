/*
 * Settings panel component holding a CanvasGroup and an on flag, with Start, privacy and toggle
 * entry points.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : MonoBehaviour
{
	private void Start()
	{
	}

	public void OpenPrivacy()
	{
	}

	public void ToggleSettings(Button button)
	{
	}

	public CanvasGroup canvasGroup;

	private bool on;
}
