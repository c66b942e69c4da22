/*
 * Serializable per-level building data; it keeps only the health value.
 */
using System;

[Serializable]
public class BuildingLevel
{
	public int health;
}
