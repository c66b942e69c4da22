/// <summary>
/// Shared string constants: general keys sit at the top level, event names in RalterelEvent and tag
/// names in Tag.
/// </summary>
public static class Constants
{
    public const string LevelCleared = "LevelCleared";
    public const string MoneyEarned = "MoneyEarned";
    public const string Select = "Select";
    public const string Used = "Used";
    public const string NoShopAdsRemove = "NoShopAdsRemove";
    public const string RemoveAds = "RemoveAds";
    public const string RemoveAds1 = "RemoveAds1";
    public const string SpecialVersionZombie = "SpecialVersionZombie";
    public const string NewIndicatorHidden = "NewIndicatorHidden";

    /// <summary>
    /// Names passed to EventManager.TriggerEvent; ALife.Health triggers HealthChange on every
    /// change to health.
    /// </summary>
    public static class RalterelEvent
    {
        public const string BrickSFX = "BrickSFX";
        public const string HealthChange = "HealthChange";
        public const string FireArrowSFX = "FireArrowSFX";
    }

    public static class Tag
    {
        public const string Bolt = "Bolt";
    }
}
