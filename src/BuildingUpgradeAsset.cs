using System;
using System.Collections.Generic;

/// <summary>
/// Upgrade prices of a building, one entry per level; the level is the one saved for baseType.
/// </summary>
[Serializable]
public class BuildingUpgradeAsset
{
    public BaseType baseType;
    public List<UpgradeEntry> upgrades = new List<UpgradeEntry>();

    public int GetNextUpgradeCost()
    {
        return GetNextUpgradeCost(baseType);
    }

    /// <summary>
    /// The next price for a building that shares these prices, such as the second watch tower.
    /// </summary>
    public int GetNextUpgradeCost(BaseType buildingType)
    {
        return upgrades[GameManager.User.GetUserProgress.GetBaseLevel(buildingType)].Price;
    }
}
