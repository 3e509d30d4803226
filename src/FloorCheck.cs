/*
 * Kill zone: when the player touches it, health drops to 0, and any other object that enters is
 * destroyed.
 */
using UnityEngine;

public class FloorCheck : MonoBehaviour
{

    public PlayerStats playerStats;

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            playerStats.health = 0;
        }

        else
        {
            Destroy(collision.gameObject);
        }
    }
}
