using UnityEngine;

/// <summary>
/// The scene's one audio manager, reached through its static calls.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip doorOpenClip;

    private static AudioManager instance;

    private void Awake()
    {
        instance = this;
    }

    public static void PlayDoorOpenAudio()
    {
        instance.audioSource.clip = instance.doorOpenClip;
        instance.audioSource.Play();
    }
}
