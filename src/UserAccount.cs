using UnityEngine;

/// <summary>
/// The player's account; its settings and progress live in PlayerPrefs.
/// </summary>
public class UserAccount
{
    private const string Notification = "Notification";

    public UserProgress GetUserProgress { get; } = new UserProgress();

    public void SaveDataToServer()
    {
        PlayerPrefs.Save();
    }

    public int GetNotificationSetting()
    {
        return PlayerPrefs.GetInt(Notification, 1);
    }

    public void SetNotificationSetting(int value)
    {
        PlayerPrefs.SetInt(Notification, value);
    }
}
