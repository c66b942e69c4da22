/// <summary>
/// Tells whether a building has reached the last entry of its upgrade asset.
/// </summary>
public static class BaseAssetManager
{
    public static bool IsLastBaseAvailable(BaseType baseType)
    {
        var asset = baseType == BaseType.PlayerTownHall ? AssetManager._Current.townHall : AssetManager._Current.watchTower;
        return GameManager.User.GetUserProgress.GetBaseLevel(baseType) >= asset.upgrades.Count - 1;
    }
}
