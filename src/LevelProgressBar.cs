/*
 * Reads the total level count from the PlayerPrefs key LevelNo, giving 0 when unset.
 */
using UnityEngine;

public static class LevelProgressBar
{
    public static int GetTotalLevelCount()
    {
        return PlayerPrefs.GetInt("LevelNo", 0);
    }
}
