/// <summary>
/// Maps sfx values to AudioManager sounds: LevelUp plays the upgrade audio, and every other value
/// plays the button source.
/// </summary>
public static class SoundPlayer
{
    public enum sfx
    {
        Failure,
        LevelUp
    }

    public static void Play(sfx sound)
    {
        if (sound == sfx.LevelUp)
            AudioManager.Instance.PlayUpgradeAudio();
        else
            AudioManager.Instance.buttonAS.Play();
    }
}
