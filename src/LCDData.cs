using System;

/// <summary>
/// Difficulty data of the current level: scales unit health and arrow damage.
/// </summary>
[Serializable]
public class LCDData
{
	public int lifeMultiplier = 1;
}
