/*
 * Makes physics ignore collisions between this object's collider and the droid's collider.
 */
using UnityEngine;

public class GateLock : MonoBehaviour
{
    public GameObject droid;

    private Rigidbody2D rb2d;

    void Start()
    {
        Physics2D.IgnoreCollision(droid.GetComponent<Collider2D>(), GetComponent<Collider2D>());
    }

    void Update()
    {
    }
}
