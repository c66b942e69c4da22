using UnityEngine;

public class InitSetting
{
	public static InitSetting Instance = new InitSetting();
	public static Color Clr = Color.white;

	/// <summary>
	/// Tints every renderer under the object, inactive ones too, with Clr.
	/// </summary>
	public void SetColorRecursive(GameObject target)
	{
		foreach (var renderer in target.GetComponentsInChildren<Renderer>(true))
			renderer.material.color = Clr;
	}
}
