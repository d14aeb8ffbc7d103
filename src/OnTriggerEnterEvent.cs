/*
 * Forwards any 2D trigger enter or exit on this object to inspector-wired events, regardless of
 * which collider caused it.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterEvent : MonoBehaviour
{
    public UnityEvent onTriggerEnter;
    public UnityEvent onTriggerExit;

    void OnTriggerEnter2D(Collider2D collision)
    {
        onTriggerEnter?.Invoke();
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        onTriggerExit?.Invoke();
    }
}
