public static class LevelProgressBar
{
    public static int GetTotalLevelCount()
    {
        return PPController.GetItem(PPKeys.LevelNo);
    }
}
