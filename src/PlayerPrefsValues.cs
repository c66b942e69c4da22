/// <summary>
/// PlayerPrefs keys of the camera settings.
/// </summary>
public static class PlayerPrefsValues
{
    public const string IS_ZOOM = "IsZoom";
}
