/*
 * Plays or pauses its AudioSource on request; both calls act only when GamePlayerInfo.SoundSwitch
 * is 1, so with sound off a playing clip is not paused.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundHelp : MonoBehaviour
{
    private AudioSource audio;

    void Awake()
    {
        this.audio = GetComponent<AudioSource>() as AudioSource;
    }

    public void PlaySound()
    {
        if (SingletonBehaviour<GamePlayerInfo>.Instance.SoundSwitch == 1)
        {
            this.audio.Play();
        }
    }

    public void PlayPause()
    {
        if (SingletonBehaviour<GamePlayerInfo>.Instance.SoundSwitch == 1)
        {
            this.audio.Pause();
        }
    }
}
