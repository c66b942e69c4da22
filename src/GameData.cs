/*
 * Static player data: the home direction is kept only in memory, while the current and player
 * skins are stored in PlayerPrefs and read as 0 until set.
 */
using UnityEngine;

public static class GameData
{
    public static Direction HomeDirection;

    public static int CurrentSkin
    {
        get => PlayerPrefs.GetInt(ShopUI.LastSelectSkin);
        set => PlayerPrefs.SetInt(ShopUI.LastSelectSkin, value);
    }

    public static int PlayerSkin
    {
        get => PlayerPrefs.GetInt("PlayerSkin");
        set => PlayerPrefs.SetInt("PlayerSkin", value);
    }
}
