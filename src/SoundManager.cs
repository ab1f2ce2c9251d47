/*
 * A scene-level audio player that other scripts reach through the static instance set in Awake.
 * Button clicks use their own AudioSource, while every other clip shares soundManagerAudioSource,
 * so starting one of those stops whichever was playing. Each play method on the shared source sets
 * its volume and clip and then calls Play.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource soundManagerAudioSource;
    /// <summary>
    /// Kept apart so a click never cuts off a clip on the shared source.
    /// </summary>
    public AudioSource generalButtonAudioSource;
    public AudioClip generalButtonClip;
    public AudioClip typewriter;
    public AudioClip pickup;
    public AudioClip humanHit;
    public AudioClip humanDeath;
    public AudioClip levelComplete;
    public AudioClip levelFail;
    public AudioClip parkingComplete;
    public AudioClip waterspray;


    // Use this for initialization
    void Awake()
    {
        // Assigned in Awake, ahead of any Start that reads it, such as GamePlayUI's.
        instance = this;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void playGenralButtonSound()
    {
        generalButtonAudioSource.clip = generalButtonClip;
        generalButtonAudioSource.Play();
    }

    public void playHumanHitButtonSound()
    {
        // Volume is set back to 1 here and in the other methods because playTypeWriter lowers it
        // to 0.5 on the same source.
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = humanHit;
        soundManagerAudioSource.Play();
    }

    public void playHumenDeath()
    {
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = humanDeath;
        soundManagerAudioSource.Play();
    }
    public void playTypeWriter()
    {
        soundManagerAudioSource.volume = 0.5f;
        soundManagerAudioSource.clip = typewriter;
        soundManagerAudioSource.Play();
    }
    public void playPickUpSound()
    {
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = pickup;
        soundManagerAudioSource.Play();
    }
    public void playLevelCompleteSound()
    {
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = levelComplete;
        soundManagerAudioSource.Play();
    }
    public void playLevelFailSound()
    {
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = levelFail;
        soundManagerAudioSource.Play();
    }
    public void playLevelParkingSound()
    {
        soundManagerAudioSource.volume = 1;
        soundManagerAudioSource.clip = parkingComplete;
        soundManagerAudioSource.Play();
    }

    public void playWaterSpraySound()
    {
        soundManagerAudioSource.volume = 1;
        // Loop is left on afterwards; none of the other methods here change it.
        soundManagerAudioSource.loop = true;
        soundManagerAudioSource.clip = waterspray;
        soundManagerAudioSource.Play();
    }
}
