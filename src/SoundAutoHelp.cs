/*
 * Plays its AudioSource once on Start when GamePlayerInfo.SoundSwitch is 1; PlaySound repeats that
 * check, and StopSound stops playback.
 */
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class SoundAutoHelp : MonoBehaviour
{
    private AudioSource audio;

    void Awake()
    {
        this.audio = GetComponent<AudioSource>() as AudioSource;
    }

    void Start()
    {
        this.PlaySound();
    }

    public void PlaySound()
    {
        if (SingletonBehaviour<GamePlayerInfo>.Instance.SoundSwitch == 1 && this.audio)
        {
            this.audio.Play();
        }
    }

    public void StopSound()
    {
        if (this.audio)
        {
            this.audio.Stop();
        }
    }
}
