/*
 * Raises the image's black alpha by elapsed seconds each frame, so it turns fully opaque after
 * about one second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FadingOut : MonoBehaviour
{
    public UnityEvent onFadeEnd;

    public Image Black;

    private float alphaState = 0.0f;

    void Update()
    {
        alphaState += Time.deltaTime;

        Black.color = new Color(0.0f, 0.0f, 0.0f, alphaState);

        if (alphaState >= 1)
        {
            onFadeEnd?.Invoke();
            // Disabling the component stops Update, which ends the fade and keeps onFadeEnd from
            // firing again each frame.
            enabled = false;
        }
    }
}
