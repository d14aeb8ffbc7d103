/*
 * At startup, sets the main camera's orthographic size to a preset for 16:9 or 16:10 screens;
 * other ratios leave it unchanged.
 */
using UnityEngine;

public class ResolutionScaleToCameraSize : MonoBehaviour
{
    public float sixteenToNineCamSize = 5;
    public float sixteenToTenCamSize = 5.5f;

    void Start()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        Debug.Log(aspectRatio.ToString() + " " + (16f / 9f).ToString() + " " + (16f / 10f).ToString());
        // The 0.01 tolerance absorbs rounding: 1920x1080 gives 1.7778 and matches 16:9, while
        // 1920x1200 gives 1.6 and matches 16:10.
        if (Mathf.Abs(aspectRatio - 16f / 9f) < 0.01f)
            Camera.main.orthographicSize = sixteenToNineCamSize;

        if (Mathf.Abs(aspectRatio - 16f / 10f) < 0.01f)
            Camera.main.orthographicSize = sixteenToTenCamSize;
    }
}
