/*
 * Plays the rate-open and rate-close sources only when the PlayerPrefs key IsSound holds 1; with
 * the default of 0, sound stays silent until the setting is stored.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    private const string IS_SOUND = "IsSound";

    [SerializeField] private AudioSource rateOpen;
    [SerializeField] private AudioSource rateClose;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayRateOpenSFX()
    {
        Play(rateOpen);
    }

    public void PlayRateCloseSFX()
    {
        Play(rateClose);
    }

    private void Play(AudioSource source)
    {
        if (PlayerPrefs.GetInt(IS_SOUND, 0) == 1)
            source.Play();
    }
}
