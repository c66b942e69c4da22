/*
 * Serializable life multiplier holding 1 by default; Program stores one under the level name.
 */
using System;

[Serializable]
public class NPCLifeMultiplier
{
	public int Value = 1;
}
