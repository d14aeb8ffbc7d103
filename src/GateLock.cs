using UnityEngine;

public class GateLock : MonoBehaviour
{
    public GameObject droid;

    private Rigidbody2D rb2d;

    void Start()
    {
        // Stops the droid and the lock from colliding with each other.
        Physics.IgnoreCollision(droid.GetComponent<Collider>(), GetComponent<Collider>());
    }

    void Update()
    {
    }
}
