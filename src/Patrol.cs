using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks through waypoints in a loop, waiting maxWaitTime seconds at each, and freezes while the
/// cone of view is alerted.
/// </summary>
public class Patrol : MonoBehaviour
{
    //creates the references for the code
    public float speed = 1f;
    public ConeOfView coneOfView;
    public List<Transform> waypoints;
    public float maxWaitTime = 5f;
    int currentWaypoint = 0;
    bool isWaiting = false;
    float waitTime = 0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!isWaiting && !coneOfView.alerted)
        {
            // speed is a distance per second.
            Vector2 nextPosition = Vector3.MoveTowards(transform.position, waypoints[currentWaypoint].position, speed * Time.deltaTime);
            if (nextPosition.x > transform.position.x)
            {
                // A negative x scale faces right, so the sprite art faces left by default.
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }
            else
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }
            transform.position = nextPosition; //make the npc move
        }
        // This runs even when alerted, so the wait timer can still advance then.
        if (Vector2.Distance(transform.position, waypoints[currentWaypoint].position) < 0.1f) //This check if the npc is close enough to the waypoint, so it will go through the next waypoint
        {
            isWaiting = true;
            waitTime += Time.deltaTime;
            if (waitTime > maxWaitTime)
            {
                // The modulo wraps the index back to the first waypoint after the last; an empty
                // list throws earlier.
                currentWaypoint = (currentWaypoint + 1) % waypoints.Count;
                isWaiting = false;
                waitTime = 0f;
            }
        }
    }
}
