/// <summary>
/// Hands out one shared GameLoop, created once when the class is first used.
/// </summary>
public static class GameRoot
{
	private static readonly GameLoop gameLoop = new GameLoop();

	public static GameLoop GetGameLoop()
	{
		return gameLoop;
	}
}
