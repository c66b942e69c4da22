/// <summary>
/// Every level value is stored in PlayerPrefs; the flag records that it was.
/// </summary>
public static class FixedInt
{
	public static bool ShouldUsePlayerPrefs(int value, ref byte flag)
	{
		flag = 1;
		return true;
	}
}
