/*
 * Plays voice clips through one AudioSource. Every public method ends in PlaySoundByClip, which
 * sets the clip and plays it only while SoundSwitch is 1. The collision methods play their clip on
 * every call with sound on, while the start and die methods first need a random roll to pass.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VoiceMgr : MonoBehaviour
{
    private AudioSource audio;

    public AudioClip CollisionWoman1;
    public AudioClip CollisionWoman2;

    public AudioClip CollisionMan1;
    public AudioClip CollisionMan2;

    public AudioClip StartGameWoman;
    public AudioClip StartGameMan;

    public AudioClip DieWoman;
    public AudioClip DieMan;
    void Awake()
    {
        audio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// The source is shared, so setting a new clip stops whatever was playing.
    /// </summary>
    public void PlaySoundByClip(AudioClip clip)
    {
        if (GamePlayerInfo.Instance.SoundSwitch == 1)
        {
            audio.clip = clip;
            audio.Play();
        }
    }

    public void PlayeSoundCollisionWoman1()
    {
        PlaySoundByClip(CollisionWoman1);
    }
    public void PlayeSoundCollisionWoman2()
    {
        PlaySoundByClip(CollisionWoman2);
    }
    public void PlayeSoundCollisionMan1()
    {
        PlaySoundByClip(CollisionMan1);
    }
    public void PlayeSoundCollisionMan2()
    {
        PlaySoundByClip(CollisionMan2);
    }

    public void PlayerSoundStartGameWoman()
    {
         // Integer Random.Range(1,100) returns 1 to 99, so the check passes 25 times in 99, about
         // 25.3 percent.
         if(Random.Range(1,100) <= 25)
        {
            PlaySoundByClip(StartGameWoman);
        }
    }

    
    public void PlayerSoundStartGameMan()
    {
         if(Random.Range(1,100) <= 25)
        {
            PlaySoundByClip(StartGameMan);
        }
    }

    
    public void PlayerSoundDieWoman()
    {
         if(Random.Range(1,100) <= 25)
        {
            PlaySoundByClip(DieWoman);
        }
    }

    
    public void PlayerSoundDieMan()
    {
         if(Random.Range(1,100) <= 25)
        {
            PlaySoundByClip(DieMan);
        }
    }
}
