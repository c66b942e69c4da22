/*
 * Fires light, soft and heavy impact haptics only while the stored ishaptic preference is nonzero.
 * Enabling the component seeds that preference to 1 if it is absent, and disabling it saves
 * preferences.
 */
using UnityEngine;

public class HapticManager : MonoBehaviour
{
	private static readonly string IsHaptic = "ishaptic";

	private void OnEnable()
	{
		if (PlayerPrefs.HasKey(IsHaptic) == false)
		{
			PlayerPrefs.SetInt(IsHaptic, 1);
		}
	}

	private void OnDisable()
	{
		PlayerPrefs.Save();
	}

	public static void Light()
	{
		// A missing key reads as 0, so calls are skipped until some OnEnable has seeded it.
		if (PlayerPrefs.GetInt(IsHaptic) == 0)
			return;
		TapticPlugin.Haptics.Instance.ImpactOccurred(TapticPlugin.ImpactFeedback.Light);
	}

	public static void Medium()
	{
		if (PlayerPrefs.GetInt(IsHaptic) == 0)
			return;
		TapticPlugin.Haptics.Instance.ImpactOccurred(TapticPlugin.ImpactFeedback.SoftCompat);
	}

	public static void Heavy()
	{
		if (PlayerPrefs.GetInt(IsHaptic) == 0)
			return;
		TapticPlugin.Haptics.Instance.ImpactOccurred(TapticPlugin.ImpactFeedback.Heavy);
	}
}
