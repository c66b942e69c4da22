using UnityEngine;

/// <summary>
/// The panel the game shows; switching to the shop opens the scene's shop.
/// </summary>
public static class GameCoreProcessHandler
{
	private static PanelType currentPanelType;

	public static PanelType CurrentPanelType
	{
		get
		{
			return currentPanelType;
		}
		set
		{
			currentPanelType = value;
			if (value == PanelType.Shop)
				Object.FindObjectOfType<UIManager>()?.OpenShop();
		}
	}
}
