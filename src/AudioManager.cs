/*
 * A singleton that holds the game's sound-effect and music sources and gives each game event its
 * own public play method. Each event method hands its source to one of three private helpers, and
 * each helper runs only when CanPlay allows it. A helper puts the source in a one-shot state (loop
 * off, play-on-awake off, stopped) and then starts it after an optional delay, so a new call
 * restarts a source rather than layering on top of it. One helper also moves the source to a world
 * position, and another first picks a random clip. Background music is switched on and off through
 * a saved PlayerPrefs flag.
 */
using System;
using TMPro;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{

    [Header("Audio Clips")]
    [SerializeField]
    AudioClip[] axeHitClip = null;
    [SerializeField]
    AudioClip[] swordHitClip = null;
    [SerializeField]
    AudioClip[] playerDeadClip = null;

    [Header("Audio Sources")]
    public AudioSource bgMusic = null;
    public AudioSource buttonAS = null;
    [SerializeField]
    AudioSource coinCollect = null;
    [SerializeField]
    AudioSource swordAttack = null;
    [SerializeField]
    AudioSource playerAS = null;
    [SerializeField]
    AudioSource baseComplete = null;
    [SerializeField]
    AudioSource baseConstructing = null;
    [SerializeField]
    AudioSource enemyTowerFall = null;
    [SerializeField]
    AudioSource playerTowerFall = null;
    [SerializeField]
    AudioSource upgrade = null;
    [SerializeField]
    AudioSource battleStart = null;
    [SerializeField]
    AudioSource canonHit = null;


    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Needs the source to sit under a parent object: the parent is switched on so that a hidden
    /// positional source can sound, and the rotation is reset before playing at the new position.
    /// </summary>
    void PlayAudioAt(AudioSource audioSource, Vector3 position, float delay = 0)
    {
        if (CanPlay(audioSource))
        {
            if (audioSource.loop)
            {
                audioSource.Stop();
            }
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.Stop();
            audioSource.transform.parent.gameObject.SetActive(true);
            audioSource.transform.position = position;
            audioSource.transform.eulerAngles = Vector3.zero;
            audioSource.PlayDelayed(delay);
        }
    }

    void PlayAudio(AudioSource audioSource, float delay = 0)
    {
        if (CanPlay(audioSource))
        {
            if (audioSource.loop)
            {
                audioSource.Stop();
            }
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.Stop();
            audioSource.PlayDelayed(delay);
        }
    }

    void PlayRandomClipsAS(AudioSource audioSource, AudioClip[] clips, float delay = 0)
    {
        if (CanPlay(audioSource))
        {
            if (audioSource.loop)
            {
                audioSource.Stop();
            }
            audioSource.loop = false;
            audioSource.playOnAwake = false;
            audioSource.Stop();
            // The int overload of Random.Range leaves out the upper bound, so with 3 clips the
            // index is 0, 1 or 2.
            audioSource.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
            audioSource.PlayDelayed(delay);
        }
    }

    /// <summary>
    /// Plays a sound effect from a copy of its prefab placed at position, at the volume of the
    /// given effects source.
    /// </summary>
    public Transform PlayWithData(SoundData soundData, GameObject prefab, Vector3 position, AudioSource audioSource)
    {
        var sound = Instantiate(prefab, position, Quaternion.identity);
        var source = sound.GetComponent<AudioSource>();
        // The new instance copies the volume of the given source, so a placed effect plays as loud
        // as that source is set.
        source.volume = audioSource.volume;
        PlayAudio(source);
        return sound.transform;
    }

    public void PlayArrowShot()
    {
    }
    public void PlayDeadAudio()
    {
        PlayRandomClipsAS(playerAS, playerDeadClip);
    }
    public void PlaySwordHitAudio()
    {
        // Sword and axe hits share the swordAttack source, so a new hit of either kind cuts off
        // the one still playing.
        PlayRandomClipsAS(swordAttack, swordHitClip);
    }
    public void PlayAxeHitAudio()
    {
        PlayRandomClipsAS(swordAttack, axeHitClip);
    }
    public void PlayBaseCompleteAudio()
    {
        PlayAudio(baseComplete);
    }
    public void PlayBaseConstructingAudio()
    {
        PlayAudio(baseConstructing);
    }
    public void StopBaseConstructingAudio()
    {
        baseConstructing.Stop();
    }
    public void PlayGetCoinAudio()
    {
        // PlayDelayed takes seconds, so the coin sound starts half a second after the call.
        PlayAudio(coinCollect, 0.5f);
    }
    public void PlayEnemyTowerFallAudio()
    {
        PlayAudio(enemyTowerFall);
    }
    public void PlayPlayerTowerFallAudio()
    {
        PlayAudio(playerTowerFall);
    }
    public void PlayUpgradeAudio()
    {
        PlayAudio(upgrade);
    }
    public void PlayBattleStartAudio()
    {
        PlayAudio(battleStart);
    }
    public void PlayCanonHitAudio(Vector3 position)
    {
        PlayAudioAt(canonHit, position);
    }
    public void ToggleMusic()
    {
        // Flips the saved flag: 0 becomes 1 and any other value becomes 0. GetInt returns 0 for a
        // missing key, so the first toggle sets 1. The isPlaying checks below stop a track that is
        // already playing from being restarted.
        PlayerPrefs.SetInt("BgMusic", PlayerPrefs.GetInt("BgMusic") == 0 ? 1 : 0);

        if (PlayerPrefs.GetInt("BgMusic") == 1 && !bgMusic.isPlaying)
            bgMusic.Play();
        else if (PlayerPrefs.GetInt("BgMusic") == 0 && bgMusic.isPlaying)
            bgMusic.Stop();
    }
}
