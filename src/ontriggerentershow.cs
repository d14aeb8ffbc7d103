using UnityEngine;

/// <summary>
/// Has empty Start and Update and does nothing at run time.
/// </summary>
public class ontriggerentershow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
