/*
 * Static calls look up a clip by name in the riot or sword list and play it through the
 * AudioSource that the last-awakened instance found in Awake.
 */
using UnityEngine;

/// <summary>
/// Plays the hit and swing sounds by clip name on one AudioSource.
/// </summary>
public class AudioManage : MonoBehaviour
{
    public static AudioManage instance;
    public AudioClip[] RiotFX;
    public AudioClip[] SwordFX;
    private AudioSource audioSource;

    private void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public static void RiotFX_Music(string name)
    {
        instance.Play(instance.RiotFX, name);
    }

    public static void SwordFX_Music(string name)
    {
        instance.Play(instance.SwordFX, name);
    }

    private void Play(AudioClip[] clips, string name)
    {
        // Every clip whose name matches is played once, and an unknown name plays nothing.
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                audioSource.PlayOneShot(clip);
            }
        }
    }
}
