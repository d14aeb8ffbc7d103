/*
 * Holds whether the droid is hidden, which ConeOfView reads, and shows it by dimming the sprite to
 * a translucent grey.
 */
using UnityEngine;

public class DroidState : MonoBehaviour
{
    public bool isHidden;
    public SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer.color = Color.white;
    }

    public void SetHidden(bool hidden)
    {
        isHidden = hidden;

        if (hidden)
            spriteRenderer.color = new Color(0.2f, 0.2f, 0.2f, 0.5f);
        else
            spriteRenderer.color = Color.white;    
    }
}
