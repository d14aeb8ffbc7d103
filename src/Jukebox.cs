/*
 * Interact raises a paid or a not-enough-money event depending on the inventory's coin flag;
 * PlayRandomClip plays one clip picked at random.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Jukebox : MonoBehaviour
{
    public PlayerInventory inventory;

    public UnityEvent onJukeboxPay;

    public UnityEvent onNotEnoughMoney;

    public List<AudioClip> clips;

    public AudioSource jukeboxAudioSource;

    public void Interact()
    {
        if (inventory.coin)
        {
            onJukeboxPay?.Invoke();
        }
        else
        {
            onNotEnoughMoney?.Invoke();
        }
    }

    public void PlayRandomClip()
    {
        // Integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1 or 2.
        int randomNumber = Random.Range(0, clips.Count);
        jukeboxAudioSource.clip = clips[randomNumber];
        jukeboxAudioSource.Play();
    }
}
