using System.Collections.Generic;

/// <summary>
/// Collects the player's fallen towers and tells the game about each fall.
/// </summary>
public class GameEndManager
{
	public static GameEndManager Instance = new GameEndManager();

	public readonly List<PlayerTower> fallenTowers = new List<PlayerTower>();

	public void NewHeroTowerFallen(PlayerTower tower)
	{
		fallenTowers.Add(tower);
		EventsController.RaisePlayerTowerFallEvent();
	}
}
