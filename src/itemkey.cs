using UnityEngine;

/// <summary>
/// Attaches itself to whatever 2D collider enters, at a fixed offset.
/// </summary>
public class itemkey : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        // Attach the object to the collided object
        transform.SetParent(col.transform);

        // Adjust the position of the child object relative to the parent
        transform.localPosition = new Vector3(0.25f, 0.06f, 0);
    }

    /// <summary>
    /// Uses the 3D callback, so 2D colliders never call it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.CompareTag("Player");
    }


}
