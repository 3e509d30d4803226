/*
 * Extends the level: when the player enters this trigger it counts a layout and spawns a random
 * ground piece 62 units ahead at height 0.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] listGrounds;
    private int random;
    private PlayerStats playerStats;

    private void Start()
    {
        playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerStats.layouts++;
            // Range(0, 5) yields 0 to 4, so listGrounds needs at least five entries.
            random = Random.Range(0, 5);
            Instantiate(listGrounds[random], new Vector3(gameObject.transform.position.x + 62f, 0, 0), transform.rotation);
        }
    }
}
