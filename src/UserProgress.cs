/*
 * Keeps one PlayerPrefs level per building type, read as 0 when nothing is stored yet and raised
 * by one on each upgrade.
 */
using UnityEngine;

/// <summary>
/// Building levels, read from and written to PlayerPrefs.
/// </summary>
public class UserProgress
{
    public int GetBaseLevel(BaseType baseType)
    {
        return PlayerPrefs.GetInt(LevelKey(baseType), 0);
    }

    public void UpgradeBase(BaseType baseType)
    {
        // Reads and then writes, so each call adds exactly one: a stored 0 becomes 1, a stored 3
        // becomes 4.
        PlayerPrefs.SetInt(LevelKey(baseType), GetBaseLevel(baseType) + 1);
    }

    private static string LevelKey(BaseType baseType)
    {
        switch (baseType)
        {
            case BaseType.PlayerTownHall:
                return PPKeys.PlayerTownHallLevel.ToString();
            case BaseType.WatchTower:
                return PPKeys.TowerOneLevel.ToString();
            case BaseType.WatchTower2:
                return PPKeys.TowerTwoLevel.ToString();
            case BaseType.AutoMiner:
                return PPKeys.AutoMineLevel.ToString();
            default:
                // Any other type falls back to its enum name plus Level, so a value named Foo
                // would use the key FooLevel.
                return baseType + "Level";
        }
    }
}
