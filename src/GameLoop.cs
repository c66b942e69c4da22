/// <summary>
/// Whether the level is being played, and which level it is.
/// </summary>
public class GameLoop
{
	public bool IsStarted;
	public int level = 1;

	public void StartGame()
	{
		IsStarted = true;
	}

	public int GetGameLvl()
	{
		return level;
	}
}
