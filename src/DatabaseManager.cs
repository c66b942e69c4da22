/// <summary>
/// Game data tables: building templates per level, weapons by base and unit kind, cat skins.
/// </summary>
public static class DatabaseManager
{
	public static BuildingTemplateList CastleTemplates = new BuildingTemplateList();
	public static BuildingTemplateList TowerTemplates = new BuildingTemplateList();
	public static Weapon[,] WeaponsWID = new Weapon[0, 0];
	public static CatSkinTemplateList CatSkinsWID = new CatSkinTemplateList();
}
