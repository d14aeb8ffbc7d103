/*
 * After FadeTime seconds, fades the Black image's alpha to zero over two seconds, ignoring time
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour
{
    public Image Black;

    public float FadeTime = 5f;

    void Start()
    {
        Invoke("Crossfade",FadeTime);
    }

    void Update()
    {
        
    }

    void Crossfade()
    {
        Black.CrossFadeAlpha(0, 2, true);
    }
}
