/*
 * Sets a latched alert flag, logging once, when a Player-tagged collider whose DroidState is not
 * hidden stays in the trigger.
 */
using UnityEngine;

public class ConeOfView : MonoBehaviour
{
    public bool alerted;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(!collision.CompareTag("Player"))
            return;

        DroidState state = collision.GetComponent<DroidState>();
        if(state != null && !state.isHidden)
            SeePlayer();
    }

    private void SeePlayer()
    {
        if(alerted)
            return;

        Debug.Log("Spotted!");
        alerted = true;
    }
}
