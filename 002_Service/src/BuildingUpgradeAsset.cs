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
        return upgrades[GameManager.User.GetUserProgress.GetBaseLevel(baseType)].Price;
    }
}
