namespace ConfigDTO
{
    /// <summary>
    /// The game's remote settings.
    /// </summary>
    public static class GameConfigs
    {
        public static GameConfigDTO configs = new GameConfigDTO();
    }
}
