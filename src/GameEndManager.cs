/// <summary>
/// Tells the game about each fall of a player's tower.
/// </summary>
public class GameEndManager
{
	public static GameEndManager Instance = new GameEndManager();

	public void NewHeroTowerFallen(PlayerTower tower)
	{
		EventsController.RaisePlayerTowerFallEvent();
		EventsController.RaisePlayerBaseFallEvent();
	}
}
