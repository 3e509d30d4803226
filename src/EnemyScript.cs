/*
 * Controls one enemy. Its health scales with the player's score at spawn, runners move right every
 * physics step, and jumpers hop on a repeating timer. Touching the player costs the player health
 * and slows them to movespeed 2 until the contact ends, when speed is restored. A knife hit either
 * kills outright on an equipment roll or subtracts player damage. Each kill sets dead, adds score
 * and passes this position to Hookshot. The dead flag is also read by the player's auto-aim and by
 * EnemyThrow.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

    PlayerStats playerStats;
    public float enemyHealth;

    public AudioSource smackSound;
    public AudioSource slashSound;

    Animator anim;
    public bool dead;
    public string type;

    public float jumpTimer;
    private CharacterControllerScript ccs;

    // Use this for initialization
    void Start () {

        ccs = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControllerScript>();
        playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();

        anim = gameObject.GetComponent<Animator>();
        anim.Play("Rogue_idle_01", 0);

        // Health grows with score; for example, a score of 30 gives 1 + 2 = 3.
        enemyHealth = 1 + playerStats.score / 15;


        // Jumping starts after jumpTimer seconds and repeats every 2 seconds. Jump checks dead
        // itself, since the repeat keeps running after death.
        if (type == "jumper")
            if (!dead)
                InvokeRepeating("Jump", jumpTimer, 2f);

    }

    void FixedUpdate()
    {

        if (type == "runner")
        {
            if (!dead)
            {
                anim.Play("Rogue_run_01", 0);
                // Moves 0.025 units along local x on every physics step.
                transform.Translate(0.025f, 0f, 0f);
            }
        }

        if (type == "jumper")
        {
            // A dead jumper has its velocity zeroed on every step so it stops where it died.
            if (dead)
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);

        }
    }

    void Jump() {

        if (!dead)
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 2000f)); // jump
    
    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {

            if (!dead)
            {
                // With overlord, Random.value above 0.9 means about one contact in ten deals
                // damage.
                if (playerStats.equipped2 == "overlord")
                {
                    // overlord: only 10% chance to take damage
                    if (Random.value > 0.9f)
                    {
                        slashSound.Play();
                        anim.Play("Rogue_attack_03 0", 0);
                        playerStats.TakeDamage();

                        // The slowed speed lasts until OnTriggerExit2D restores it.
                        playerStats.movespeed = 2;
                    }
                }
                else
                {
                    slashSound.Play();
                    anim.Play("Rogue_attack_03 0", 0);
                    playerStats.TakeDamage();

                    playerStats.movespeed = 2;
                }

            }

        }

        if (collision.CompareTag("Weapon"))
        {

            // silence kills outright 40% of the time and theend 75% of the time, ignoring
            // enemyHealth; a failed roll falls through to normal damage in the last branch.
            if (playerStats.equipped == "silence" && Random.value < 0.4f)
            {

                if (!dead)
                {
                    Destroy(collision.gameObject);
                    smackSound.Play();
                    anim.Play("Rogue_death_01", 0);
                    playerStats.GainScore();
                    dead = true;
                    ccs.Hookshot(transform.position);
                }


            }
            else if (playerStats.equipped == "theend" && Random.value < 0.75f)
            {

                if (!dead)
                {
                    Destroy(collision.gameObject);
                    smackSound.Play();
                    anim.Play("Rogue_death_01", 0);
                    playerStats.GainScore();
                    dead = true;
                    ccs.Hookshot(transform.position);
                }


            }
            else
            {

                if (!dead)
                {
                    // A normal hit subtracts player damage; for example, health 3 with damage 1
                    // takes three knives.
                    enemyHealth -= playerStats.damage;

                    Destroy(collision.gameObject);
                    smackSound.Play();

                    if (enemyHealth <= 0)
                    {
                        // phantomsteel: 40% chance to get back 1hp
                        if (playerStats.equipped == "phantomsteel" && (Random.value < 0.4f))
                        {
                            // phantomsteel heals only below 4 health and bloodrush only below 7;
                            // the health text shows the rounded value.
                            if (playerStats.health < 4)
                            {
                                playerStats.health += 1;
                                playerStats.healthTxt.text = "" + Mathf.RoundToInt(playerStats.health);
                            }

                        }
                        else if (playerStats.equipped == "bloodrush" && (Random.value < 0.75f) && playerStats.health < 7)
                        {
                            playerStats.health += 1;
                            playerStats.healthTxt.text = "" + Mathf.RoundToInt(playerStats.health);
                        }

                        anim.Play("Rogue_death_01", 0);
                        playerStats.GainScore();
                        dead = true;

                        ccs.Hookshot(transform.position);
                    }
                }


            }


        }

    }

    void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {

            // Speed returns to 3.4 with air equipped, otherwise to 4.
            if (playerStats.equipped2 == "air")
            {
                playerStats.movespeed = 3.4f;
            }
            else
            {
                playerStats.movespeed = 4;
            }
        }
    }
}
