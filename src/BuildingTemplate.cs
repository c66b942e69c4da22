/*
 * Serializable building with one BuildingLevel entry per level, empty by default.
 */
using System;

[Serializable]
public class BuildingTemplate
{
	public BuildingLevel[] Level = new BuildingLevel[0];
}
