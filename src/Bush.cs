/*
 * Tints its sprite translucent while a Player-tagged collider overlaps the trigger, and back to
 * opaque white after it exits.
 */
using UnityEngine;

public class Bush : MonoBehaviour
{
    public Color colorToSet;

    public SpriteRenderer thisRend;

    public float PreferredAlphaValue;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            colorToSet = new Color(1, 1,1 ,PreferredAlphaValue);
        }    
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            colorToSet = Color.white;
        }

    }

    void Update()
    {
        // Each frame closes a share of the remaining gap (about 17% at 60 fps, since 1/60 × 10 ≈
        // 0.17), so the fade eases out.
        thisRend.color = Color.Lerp(thisRend.color, colorToSet, Time.deltaTime * 10f);
    }
}
