/*
 * Drives the Rigidbody2D sideways from the Horizontal axis each frame while keeping its vertical
 * velocity. Holding Sprint with stamina left adds a boost, and the code also sets the Moving
 * animation flag and the facing.
 */
using UnityEngine;

public class movement3 : MonoBehaviour
{
    public float stamina=10;
    public float moveSpeed = 100f;
    Rigidbody2D rb;
    float staminaLimit;
    bool isRunning;
    public Animator anim;



    // Start is called before the first frame update
    void Start()
    {
        rb= GetComponent<Rigidbody2D>();
        // The starting stamina becomes the cap that regeneration never exceeds.
        staminaLimit = stamina;

    }

    // Update is called once per frame
    void Update()
    {
        float moveSpeed = this.moveSpeed;
        isRunning = Input.GetButton("Sprint");
        if (isRunning && stamina > 0)
        {
            stamina -= Time.deltaTime;
            moveSpeed = this.moveSpeed * 1.4f;
        }
        else
        {
            // Stamina drains one per second while sprinting and refills at 0.1 per second, so
            // going from 0 back to the default 10 takes 100 seconds.
            stamina = Mathf.Min(stamina + Time.deltaTime * 0.1f, staminaLimit);

        }


        rb.velocity = new Vector2(0, rb.velocity.y);
        float horizontalInput = Input.GetAxis("Horizontal");
        Debug.Log(horizontalInput);
        rb.velocity = new Vector2(horizontalInput * moveSpeed, rb.velocity.y);
        // Inputs within 0.1 of zero count as idle and change neither the flag nor the facing, so
        // the last facing stays.
        if (horizontalInput > 0.1f || horizontalInput < -0.1f)
        {
            anim.SetBool("Moving", true);

        }
        else
        {
            anim.SetBool("Moving", false);
        }
        if (horizontalInput < -0.1f)
        {
            transform.localScale = new Vector3(-1.08f, 1.08f, 1.08f);
        }

        
        if (horizontalInput > 0.1f)
        {
            transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
        }

    }
}
