using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One effects source and one music source serve all players, so each new effect cuts off the one
/// playing.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource EffectsSource;
    public AudioSource MusicSource;
    public static SoundManager Instance = null;
    public float LowPitchRange = .95f;
    public float HighPitchRange = 1.05f;

    public AudioClip _mainTheme;
    public AudioClip _gameEndingSound;
    public AudioClip _closeToWinningSound;

    //Awake is always called before any Start functions
    void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
            // Only the first instance starts the theme; duplicates destroy their whole GameObject.
            PlayMusic(_mainTheme);

        }
        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    //Used to play single sound clips.
    public void Play(AudioClip clip)
    {
        // Play keeps whatever pitch the last RandomSoundEffect call set.
        EffectsSource.clip = clip;
        EffectsSource.Play();
    }

    public void PlayMusic(AudioClip clip)
    {
        MusicSource.clip = clip;
        MusicSource.Play();
    }

    //RandomSoundEffect chooses randomly between various audio clips and slightly changes their pitch.
    public void RandomSoundEffect(params AudioClip[] clips)
    {
        //Generate a random number between 0 and the length of our array of clips passed in.
        int randomIndex = Random.Range(0, clips.Length);

        //Choose a random pitch to play back our clip at between our high and low pitch ranges.
        float randomPitch = Random.Range(LowPitchRange, HighPitchRange);

        //Set the pitch of the audio source to the randomly chosen pitch.
        EffectsSource.pitch = randomPitch;

        //Set the clip to the clip at our randomly chosen index.
        EffectsSource.clip = clips[randomIndex];

        //Play the clip.
        EffectsSource.Play();
    }
    public void StopMusic()
    {
        MusicSource.Stop();
    }
    public void StopAll()
    {
        MusicSource.Stop();
        EffectsSource.Stop();
    }
    public void StopEffect()
    {
        EffectsSource.Stop();
    }
    /// <summary>
    /// Plays the clip, then stops the effects source after the given seconds.
    /// </summary>
    public void PlayEffectForSeconds(float seconds, AudioClip clip)
    {
        StartCoroutine(PlayForSeconds(seconds, clip));
    }
    private IEnumerator PlayForSeconds(float seconds, AudioClip clip)
    {
        Play(clip);
        yield return new WaitForSeconds(seconds);
        // This stops whatever clip is on the source by then, even one started by a later Play.
        StopEffect();
    }
}
