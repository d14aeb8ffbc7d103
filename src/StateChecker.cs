using UnityEngine;

/// <summary>
/// Has empty Start and Update and does nothing at run time.
/// </summary>
public class StateChecker : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
