/*
 * Drives the player character: FixedUpdate keeps a constant forward velocity and applies queued
 * jump forces, while Update reads touches (or keyboard and mouse off mobile), spends and refills
 * stamina, and runs the timed power-ups named in the powerUp string. Update and FixedUpdate hand
 * work to each other through shared state. Update sets the doSmallJump and doBigJump flags, and
 * FixedUpdate consumes and clears them. The dash gesture and Hookshot both set v and dashing, and
 * FixedUpdate then moves the body toward v. While a power-up is active, stamina serves as its
 * timer and drains; when it reaches zero, stamina is set to 10 and powerUp to "empty".
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterControllerScript : MonoBehaviour {

    /// <summary>
    /// Found lazily among the children on the first attack; every attack path checks for null
    /// before using it.
    /// </summary>
    private Animator animator;
    public AudioSource audioSource;
    public Slider staminaSlider;
    public PlayerStats playerStats;
    public PauseScript pauseScript;

    /// <summary>
    /// Dash or hookshot target in world space; Start sets it to the spawn position.
    /// </summary>
    public Vector3 v;
    public bool dashing;
    /// <summary>
    /// Set when a dash touch begins within 1 unit of the character on both axes; only then does
    /// lifting that finger start a dash.
    /// </summary>
    bool allow;

    public float stamina;
    Rigidbody2D rigidB;
    RaycastHit2D previousHit;

    public GameObject knife;

    /// <summary>
    /// PC jump state: wasPressed marks a grounded Space press, and timer measures how long Space is
    /// held, up to 0.15 s.
    /// </summary>
    bool wasPressed;
    bool doSmallJump;
    bool doBigJump;

    public string powerUp;
    public float powerUpCooldown;
    float timer;
    void Start() {

        v = transform.position;
        // Saved base stamina times its multiplier; for example, 10 times 1.5 gives 15. A missing
        // key reads as 0, so the product falls back to 12.
        stamina = PlayerPrefs.GetFloat("stamina") * PlayerPrefs.GetFloat("staminaM");

        if (stamina == 0)
            stamina = 12;

        // The slider maximum is set only here, so regeneration in Update stops at this starting
        // stamina.
        staminaSlider.maxValue = stamina;
        staminaSlider.value = stamina;

        rigidB = gameObject.GetComponent<Rigidbody2D>();

    }

    void FixedUpdate() {

        // move player character forward at a constant speed
        if (powerUp != "dash")
            rigidB.velocity = new Vector2(2 * playerStats.movespeed, rigidB.velocity.y);

        // Dash and hookshot drain 1 stamina per second of physics time.
        if ((powerUp == "dash") || (powerUp == "hookshot")) {

            stamina -= Time.deltaTime;
            staminaSlider.value = stamina;

            if (stamina <= 0) {

                // On expiry, gravity returns to 10, any dash in progress stops, and 0 is passed to
                // PowerUpInfo.
                rigidB.gravityScale = 10f; // reset gravity
                stamina = 10f;
                powerUp = "empty";
                pauseScript.PowerUpInfo(0);
                dashing = false;
            }

            if (dashing) {

                // Each physics step covers 20% of the remaining distance, so the move eases out;
                // for example, from 10 units away it moves 2, then 1.6, and so on.
                rigidB.MovePosition(Vector2.Lerp(rigidB.position, v, 0.2f));

                // Because the lerp never quite arrives, the dash ends once the body is within 1
                // unit horizontally.
                if (Mathf.Abs(rigidB.position.x - v.x) < 1f) {
                    dashing = false;
                }
            }
        }

        if (doSmallJump) {

            // The force's x component is the current x velocity, so a jump also pushes forward.
            // Applying it here puts it on a physics step, and clearing the flag makes each request
            // fire once.
            rigidB.AddForce(new Vector2(rigidB.velocity.x, 2750f));
            doSmallJump = false;

        }

        if (doBigJump) {

            doBigJump = false;
            rigidB.AddForce(new Vector2(rigidB.velocity.x, 3600f));
        }

    }

    // Update is called once per frame

    void Update() {

        // regen health if green is equipped and health is below 3
        if (playerStats.equipped2 == "green" && playerStats.health < 3)
            playerStats.health += Time.deltaTime * 0.1f;

        // Regeneration of 2.5 per second happens only with no active power-up, since power-ups use
        // stamina as their timer.
        if ((stamina < staminaSlider.maxValue) && (powerUp == "empty")) {

            stamina += Time.deltaTime * 2.5f;
            staminaSlider.value = stamina;
        }

        if (powerUp == "autoaim") {

            stamina -= Time.deltaTime;
            staminaSlider.value = stamina;
            // Casts 30 units rightward from a point 2 units ahead of and 0.5 above the character,
            // so it only sees targets in front.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x + 2f, transform.position.y + 0.5f), Vector2.right, 30f);

            // This runs every frame, but Shoot skips the transform it last fired at, so each new
            // live enemy gets one volley.
            if (hit.transform != null && hit.transform.CompareTag("Enemy") && !hit.transform.GetComponent<EnemyScript>().dead) {
                Shoot(hit);
            }
            if (stamina <= 0) {
                pauseScript.PowerUpInfo(0);
                stamina = 10f;
                powerUp = "empty";
            }
        }

        foreach (Touch touch in Input.touches) {

            // The right 40% of the screen fires. Integer math applies here: a width of 1080 gives
            // 6480 / 10 = 648. A shot needs more than 2 stamina and fires only on the touch's
            // first frame.
            if (touch.position.x > Screen.width * 6 / 10 && stamina > 2f && !pauseScript.isPaused && touch.phase == TouchPhase.Began) {

                //shoot
                if (powerUp != "autoaim") {

                    if (animator == null) {

                        animator = GetComponentInChildren<Animator>();
                    }

                    // Shots are also free while any power-up is active.
                    if (playerStats.equipped2 != "samurai" && powerUp == "empty") {
                        stamina -= 2f; // if samurai, no stamina cost
                    }

                    animator.Play("Rogue_attack_03");
                    audioSource.Play();

                    Instantiate(knife, new Vector3(gameObject.transform.position.x + 1f, gameObject.transform.position.y + 1f, gameObject.transform.position.z), knife.transform.rotation);
                }
            }
            else if (touch.position.x <= Screen.width * 6 / 10 && !pauseScript.isPaused) {

                // jump
                if (powerUp != "dash" && powerUp != "jetpack") {

                    // don't jump when we are currently jumping or falling

                    if (rigidB.velocity.y < 1 && rigidB.velocity.y > -1) {

                        // The 1.5 makes this a floating-point comparison: on a 1080-pixel screen,
                        // the small-jump zone is x ≤ 162.
                        if (touch.position.x <= Screen.width * 1.5 / 10) {

                            // if player is touching the first 15% of the left side

                            if (touch.phase == TouchPhase.Began) {

                                // small jump
                                doSmallJump = true;

                                if (powerUp == "empty")
                                    stamina -= 2f; // stamina cost
                            }

                        }
                        else {

                            // player is touching the rest of the left side

                            if (touch.phase == TouchPhase.Began) {

                                // big jump
                                doBigJump = true;

                                if (powerUp == "empty")
                                    stamina -= 3f; // stamina cost
                            }
                        }
                        // A vertical speed within ±1 counts as grounded. A grounded touch ends
                        // this finger's handling whether or not it began this frame.
                        continue; // continue to the next finger, not any of the following code
                    }
                }

                // jetpack
                if (powerUp == "jetpack") {

                    // Gravity stays lowered while the jetpack is active and returns to 10 when the
                    // jetpack runs out.
                    rigidB.gravityScale = 5f;

                    // Thrust is added every frame a left-side finger stays down, draining 2
                    // stamina per second.
                    if (touch.phase != TouchPhase.Ended) {

                        rigidB.AddForce(new Vector2(rigidB.velocity.x, 200f));

                        stamina -= Time.deltaTime * 2f;
                        staminaSlider.value = stamina;

                        if (stamina <= 0) {
                            stamina = 10f;
                            powerUp = "empty";
                            pauseScript.PowerUpInfo(0);
                            rigidB.gravityScale = 10f; // reset gravity
                        }
                    }
                }

                // dash
                else if (powerUp == "dash") {

                    if (touch.phase == TouchPhase.Began) {

                        // Converts the touch to world space so it can be compared with the
                        // character's position.
                        v = Camera.main.ScreenToWorldPoint(touch.position);

                        // allow dash only if player touched (near) player character
                        if ((Mathf.Abs(transform.position.x - v.x) < 1f))
                            if ((Mathf.Abs(transform.position.y - v.y) < 1f))
                                allow = true;
                    }

                    // Only a drag that began on the character dashes, toward the point where the
                    // finger was lifted.
                    if (touch.phase == TouchPhase.Ended && allow) {

                        allow = false;
                        v = Camera.main.ScreenToWorldPoint(touch.position);
                        dashing = true;
                    }
                }
            }
        }

        // On phones a touch also reports Mouse0, so the keys are read elsewhere only.
        if (!Application.isMobilePlatform)
            normalMovementPC();
    }
    /// <summary>
    /// Fires one knife per hit needed to kill. It subtracts player damage from a local copy of the
    /// enemy's health, leaving the enemy unchanged; for example, health 3 with damage 1 fires three
    /// knives, and damage 2 fires two. Each enemy loses health only when the knives hit it.
    /// </summary>
    void Shoot(RaycastHit2D hit) {

        if (previousHit.transform != hit.transform) {
            previousHit = hit;

            float Ehealth = hit.transform.GetComponent<EnemyScript>().enemyHealth;

            while (Ehealth > 0f) {
                Ehealth -= playerStats.damage;

                if (animator == null) {

                    animator = GetComponentInChildren<Animator>();
                }

                animator.Play("Rogue_attack_03");
                audioSource.Play();

                Instantiate(knife, new Vector3(gameObject.transform.position.x + 1f, gameObject.transform.position.y + 1f, gameObject.transform.position.z), knife.transform.rotation);
            }
        }
    }
    /// <summary>
    /// EnemyScript calls this when an enemy dies. Only with hookshot active does it start a pull
    /// toward the enemy, which FixedUpdate carries out through v and dashing.
    /// </summary>
    public void Hookshot(Vector3 enemyPos) {

        if (powerUp == "hookshot") {

            dashing = true;
            v = enemyPos;
        }
    }

    /// <summary>
    /// Mouse and keyboard controls: a left click shoots like a right-side touch but without a
    /// stamina check, and Space jumps according to how long it is held.
    /// </summary>
    void normalMovementPC() {

        if (Input.GetKeyDown(KeyCode.Mouse0)) {

            if (animator == null) {

                animator = GetComponentInChildren<Animator>();
            }
            if (playerStats.equipped2 != "samurai" && powerUp == "empty") {
                stamina -= 2f; // if samurai, no stamina cost
            }
            animator.Play("Rogue_attack_03");
            audioSource.Play();

            Instantiate(knife, new Vector3(gameObject.transform.position.x + 1f, gameObject.transform.position.y + 1f, gameObject.transform.position.z), knife.transform.rotation);
        }

        if (Input.GetKeyDown(KeyCode.Space)) {

            // A jump can start only when roughly grounded and with more than 3 stamina. The return
            // skips the release check on this frame.
            if (rigidB.velocity.y < 1 && rigidB.velocity.y > -1 && stamina > 3f) {

                // mark was pressed
                wasPressed = true;
                timer = 0;
                return;

            }

        }

        // if space key is being hold then add time to timer
        if (wasPressed && Input.GetKey(KeyCode.Space) && timer < .15f) {

            // Counting stops at 0.15 s, so on the next frame the release branch runs while Space
            // is still held, turning a long hold into a big jump without waiting for release.
            timer += Time.deltaTime;

        }

        // if space key was released
        else if (wasPressed) {

            wasPressed = false;

            // A hold under 0.15 s is a tap and gives a small jump for 2 stamina; longer gives a
            // big jump for 4, whatever the power-up.
            if (timer < .15f) {

                doSmallJump = true;
                stamina -= 2f; // stamina cost

            }
            else {

                doBigJump = true;
                stamina -= 4f; // stamina cost

            }
        }

    }
}
