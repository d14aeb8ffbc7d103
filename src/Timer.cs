using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Counts down from time once, fires onTimerEnd, then disables itself so it fires only once.
/// </summary>
public class Timer : MonoBehaviour
{
    public float time = 10;
    private float currentTime = 10;

    public UnityEvent onTimerEnd;

    // Start is called before the first frame update
    void Start()
    {
        // Copies the inspector value here, so the field initializer is overwritten.
        currentTime = time;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;

        if (currentTime < 0.0f)
        {
            onTimerEnd?.Invoke();
            enabled = false;
        }
    }
}
