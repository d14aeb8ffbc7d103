/*
 * Each frame moves the camera a fixed fraction toward the followed object, pinning z at -10.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject objectToFollow;
    
    public float cameraSpeed = 0.5f;
    
    void Update()
    {
        Vector3 position = Vector3.Lerp(transform.position, objectToFollow.transform.position, cameraSpeed);
        position.z = -10;
        transform.position = position;
    }
}
