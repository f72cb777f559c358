/*
 * Plays the attached AudioSource when the Toggle on the same object turns on, but only while
 * SoundSwitch is 1; turning the toggle off plays nothing. RequireComponent makes sure both
 * components exist for Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
[RequireComponent(typeof(AudioSource))]
public class ToggleSoundHelp : MonoBehaviour
{
    private Toggle btn;
    private AudioSource audio;
    void Awake()
    {
        btn = GetComponent<Toggle>();
        audio = GetComponent<AudioSource>();
        btn.onValueChanged.AddListener(PlaySound);
    }

    private void PlaySound(bool isTrue)
    {
        if (isTrue)
        {
            if (GamePlayerInfo.Instance.SoundSwitch == 1)
            {
                audio.Play();
            }
        }
    }
}
