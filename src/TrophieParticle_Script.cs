/*
 * Half a second after start, stops the Animator, makes the 2D body dynamic and pushes it upward
 * with force Nailspeed.
 */
using UnityEngine;

public class TrophieParticle_Script : MonoBehaviour
{
    Rigidbody2D rb;
    public float Nailspeed;

    // Use this for initialization
    void Start ()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();

        Invoke("PopTrophie", .5f);
	}

    void PopTrophie()
    {
        gameObject.GetComponent<Animator>().enabled = false;
        rb.bodyType = RigidbodyType2D.Dynamic;
        rb.AddForce(Vector2.up*Nailspeed,ForceMode2D.Force);
    }
}
