/*
 * Plays background music from its AudioSource. When SoundSwitch is not 1 it still plays, but mutes
 * by setting the volume to 0, so the track keeps running and SetVolume can make it audible again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundBgMusicHelp : MonoBehaviour
{
    public AudioClip Bg1;
    public AudioClip Bg2;
    public AudioClip Bg3;
    private AudioSource audio;

    void Awake ()
    {
		this.audio = GetComponent<AudioSource>() as AudioSource;
    }

    void Start()
    {
		this.PlaySound();
    }

	public void PlaySound()
	{
		if(SingletonBehaviour<GamePlayerInfo>.Instance.SoundSwitch == 1)
		{
			audio.volume = 1;
		}
		else
		{
			audio.volume = 0;
		}

		if(SingletonBehaviour<GamePlayerInfo>.Instance.SoundSwitch == 1)
		{
			audio.volume = 1;
			this.audio.Play();
		}
		else
		{
			audio.volume = 0;
			this.audio.Play();
		}
	}

    public void SetVolume(float v)
    {
        if (this.audio)
        {
            audio.volume = v;
        }
    }

    /// <summary>
    /// Selects one of three clips by name; any other name keeps the current clip, which still
    /// restarts. Volume follows SoundSwitch after playback starts.
    /// </summary>
    public void ChangeBgMusic(string musicName)
    {
        if (musicName == "背景音乐1")
        {
            audio.clip = Bg1;
        }
        else if (musicName == "背景音乐2")
        {
            audio.clip = Bg2;
        }
        else if (musicName == "背景音乐3")
        {
            audio.clip = Bg3;
        }

        audio.Play();
        if (SingletonBehaviour<GamePlayerInfo>.Instance.SoundSwitch == 1)
        {
            audio.volume = 1;
        }
        else
        {
            audio.volume = 0;
        }
    }
}
