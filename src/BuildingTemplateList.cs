/*
 * Serializable list of building templates, the type DatabaseManager keeps for castles and towers.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BuildingTemplateList
{
	public List<BuildingTemplate> list = new List<BuildingTemplate>();
}
