/*
 * Holds a single coin flag, which Jukebox reads to choose its paid or not-enough-money event.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public bool coin { get; set; }
}
