using System;

/// <summary>
/// Names the entry of GameManager.NPCLifeMultipliers used by the current level.
/// </summary>
[Serializable]
public class LCDReference
{
	public string ReferenceName = "";
}
