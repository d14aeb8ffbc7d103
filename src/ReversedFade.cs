using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReversedFade : MonoBehaviour
{
    public Image Black;
    
    // Update is called once per frame
    public void Update()
    {
    }

    /// <summary>
    /// Fades Black to opaque (fadeToBlack) or to transparent, fadeSpeed alpha per second, a step
    /// each frame, and ends once it is there.
    /// </summary>
    public IEnumerator FadeBlack(bool fadeToBlack = true, int fadeSpeed = 2)
    {
        float targetAlpha = fadeToBlack ? 1 : 0;
        while (Black.color.a != targetAlpha)
        {
            Color color = Black.color;
            color.a = Mathf.MoveTowards(color.a, targetAlpha, fadeSpeed * Time.deltaTime);
            Black.color = color;
            yield return new WaitForEndOfFrame();
        }
    }
}
