/*
 * While a 2D collider is inside this trigger, the camera follows this object and eases to
 * desiredCameraSize; on exit it returns to the player and the size seen at Start.
 */
using UnityEngine;

public class RetargetCameraFollow : MonoBehaviour
{
    public CameraFollow cameraFollow;
    public GameObject playerTarget;
    public float cameraSpeed;
    public float desiredCameraSize;
    
    private float originCameraSize;
    private float targetCameraSize;

    void Start()
    {
        originCameraSize = Camera.main.orthographicSize;
        targetCameraSize = originCameraSize;
    }

    void Update()
    {
        // cameraSpeed is a per-frame fraction, not a rate per second: 0.1 closes a tenth of the
        // remaining gap each frame.
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, targetCameraSize, cameraSpeed);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        cameraFollow.objectToFollow = gameObject;
        targetCameraSize = desiredCameraSize;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        cameraFollow.objectToFollow = playerTarget;
        targetCameraSize = originCameraSize;
    }
}
