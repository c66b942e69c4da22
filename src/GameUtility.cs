/// <summary>
/// The level being played and how the last one was lost.
/// </summary>
public class GameUtility
{
	private static readonly GameUtility instance = new GameUtility();

	public int LevelClicked = 1;
	public string LossMessage = "";
	public float enemyAntsChance = 1f;

	public static GameUtility Get()
	{
		return instance;
	}

	public float ChanceOfEnemyAnts()
	{
		return enemyAntsChance;
	}
}
