/// <summary>
/// Identifiers for the hero upgrade and for the player's health, damage and armor upgrades.
/// </summary>
public static class GameConstants
{
	public const string HERO_UPGRADE = "hero_upgrade";
	public const string PLAYER_UPGRADE_HP = "player_upgrade_hp";
	public const string PLAYER_UPGRADE_DMG = "player_upgrade_dmg";
	public const string PLAYER_UPGRADE_ARMOR = "player_upgrade_armor";
}
