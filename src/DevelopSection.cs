/// <summary>
/// Stage settings: the current stage and the cannon damage cap per stage, as a fraction of a
/// base's maximum health.
/// </summary>
public class DevelopSection
{
	public static DevelopSection Instance = new DevelopSection();

	public int CurrentStageIndex = 1;
	public float firstLevelEnemyDeadDamage = .2f;
	public float secondLevelEnemyDeadDamage = .4f;
}
