public static class GameHelper
{
    /// <summary>
    /// True while an animal prize is being handed out.
    /// </summary>
    public static bool IsAnimalPrize;
}
