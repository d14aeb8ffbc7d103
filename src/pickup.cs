/*
 * Shows a prompt while a Player-tagged collider is in the trigger. Pressing E there activates the
 * key object and deactivates this object, which also stops this Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class pickup : MonoBehaviour
{
    public GameObject text;
    public GameObject key;
    bool inTrigger;

    
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Other tags return early, so only the player toggles the prompt and the pickup state.
        if (!collision.CompareTag("Player")) return;
        inTrigger = true;
        text.SetActive(true);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player")) return;
        inTrigger = false;
        text.SetActive(false);
    }

    void OnTriggerStay2D(Collider2D collision)
    {
       
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger && Input.GetKeyDown(KeyCode.E))
        {
            key.SetActive(true);
            this.gameObject.SetActive(false);
        }

    }
}
