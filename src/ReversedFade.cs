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
    /// Waits one frame end; neither parameter is read.
    /// </summary>
    public IEnumerator FadeBlack(bool fadeToBlack = true, int fadeSpeed = 2)
    {
        yield return new WaitForEndOfFrame();
    }
}
