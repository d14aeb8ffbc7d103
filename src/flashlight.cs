/*
 * Builds itself at runtime: Awake adds a light-grey sprite renderer, a 1.3-unit trigger box and a
 * kinematic body. Start then loads the logo sprite, moves the object four units along local x and
 * sets its scale to 2.
 */
using UnityEngine;


public class flashlight : MonoBehaviour
{
   private BoxCollider2D bc;
   private Rigidbody2D rb;

   private void Awake() {
        this.gameObject.AddComponent<SpriteRenderer>().color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
        bc = gameObject.AddComponent<BoxCollider2D>();
        bc.size = new Vector2(1.3f, 1.3f);
        bc.isTrigger = true;
        rb = gameObject.AddComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Kinematic;
   }
    void Start()
    {
        // Uses the renderer that Awake added, since Awake runs first.
        this.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("logo");
        this.gameObject.transform.Translate(4, 0, 0);
       this.gameObject.transform.localScale = new Vector2(2, 2);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
