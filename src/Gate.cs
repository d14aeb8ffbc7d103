/*
 * Two-stage gate driven by pressing E inside its trigger once the key object has been active. The
 * first press lets the lock fall by enabling its physics body and swaps the prompt texts. A later
 * press swaps the closed gate object for the open one.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    private bool InTrigger;
    public GameObject key;

    public GameObject gateopen;

    public GameObject gateclosed;

    public GameObject gatetext;

    public GameObject opendoortext;

    public GameObject gatelock;

    public Rigidbody2D gatelockfalling;

    private bool IsLocked = true;
    private bool HasKey;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(IsLocked)
        {
            gatetext.SetActive(true);
            InTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(IsLocked)
        {
            gatetext.SetActive(false);
            InTrigger = false;
        }
    }

    private void Start()
    {        
    }

    private void Update()
    {
        // HasKey latches: it stays true after the key is deactivated below, so the second press
        // still works.
        if(key.activeInHierarchy)
        {
            HasKey = true;
        }

        if(InTrigger && Input.GetKeyDown(KeyCode.E) && HasKey)
        {
            key.SetActive(false);

            if(IsLocked)
            {
                gatelockfalling.simulated = true; 
                IsLocked = false;
                gatetext.SetActive(false);
                opendoortext.SetActive(true);
            }

            else
            {
                gateopen.SetActive(true);
                gateclosed.SetActive(false);
            }   
        }
    
    }
}
