/*
 * A dagger that moves in a straight line, removes itself after duration seconds, and damages the
 * player on contact, though a player wearing the overlord suit is hit only when Random.value
 * exceeds 0.9.
 */
using UnityEngine;

public class ThrowDagger : MonoBehaviour
{
    public float direction, duration;
    public AudioSource slashClip;

    private void Start()
    {
        Invoke("Destruction", duration);
    }

    private void Destruction()
    {
        Destroy(gameObject);
    }

    private void FixedUpdate()
    {
        // Moves direction units along local y per physics step, so its speed depends on the fixed
        // timestep.
        transform.Translate(0, direction, 0);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (collision.GetComponent<PlayerStats>().equipped2 == "overlord")
            {
                if (Random.value > 0.9f)
                {
                    slashClip.Play();
                    collision.GetComponent<PlayerStats>().TakeDamage();
                }
            }
            else
            {
                slashClip.Play();
                collision.GetComponent<PlayerStats>().TakeDamage();
            }
        }
    }
}
