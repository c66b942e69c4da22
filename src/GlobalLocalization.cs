/// <summary>
/// Index of the chosen language: 0 plain, 1 Vietnamese, others Chinese number formats.
/// </summary>
public static class GlobalLocalization
{
    public static int CurrentLanguageIndex;
}
