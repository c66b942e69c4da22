/// <summary>
/// Global multiplier for base coin rewards, 1 by default and writable by any code.
/// </summary>
public static class StatsManager
{
	public static int BaseCoinMultiplier = 1;
}
