/*
 * Fires onCollect on each press of the Interact button, but only while reachable is true; this
 * class never sets it, and it starts false.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractableItem : MonoBehaviour
{
    public UnityEvent onCollect;
    public bool reachable { get; set; }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Interact"))
        {
            if (reachable)
            {
                Debug.Log("workin");
                onCollect?.Invoke();
            }
        }
    }
}
