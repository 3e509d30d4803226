/*
 * Holds the runner's live stats and keeps them in PlayerPrefs, where health, stamina and damage
 * are stored as base values and knife and suit purchases store multipliers that are applied on
 * load. InitializeStats is the hub: Start calls it, and every upgrade or equip method writes
 * PlayerPrefs first and then calls it again to recompute the fields and show the chosen suit and
 * knife objects. During a run Update adds distance and triggers Death once health falls to 0.5 or
 * below, while TakeDamage (called by ThrowDagger) and GainScore change health and score. Death
 * turns score and distance into coins, reports achievements, quests and leaderboards, and returns
 * to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    /// <summary>
    /// coins mirrors the stored "coins" key; score is reset to zero whenever InitializeStats loads
    /// saved stats.
    /// </summary>
    public int score, coins;
    /// <summary>
    /// health is base health times healthM; movespeed starts at 4 and is scaled by movespeedM only
    /// while the air suit is equipped.
    /// </summary>
    public float health, movespeed = 4f;
    public float damage, stamina;
    /// <summary>
    /// equipped names the knife and equipped2 the suit, using the lowercase keys the purchase
    /// methods write, such as "slicer" or "earth".
    /// </summary>
    public string equipped, equipped2;
    /// <summary>
    /// layouts is incremented by Spawner each time the player reaches a spawn trigger; kills is
    /// incremented by GainScore.
    /// </summary>
    public int kills, layouts;
    /// <summary>
    /// Distance run this life, growing by one unit every three seconds in Update.
    /// </summary>
    private float distance;
    public Animator playerAnim;
    public PauseScript pauseScript;

    public Text scoreTxt, healthTxt, distanceTxt, highScore;
    /// <summary>
    /// Suit objects; InitializeStats shows at most one of them, chosen by equipped2.
    /// </summary>
    public GameObject earth, green, air, cutthroat, samurai, overlord;
    /// <summary>
    /// Knife objects, chosen the same way from equipped.
    /// </summary>
    public GameObject slicer, bonescraper, silence, phantomsteel, theend, bloodrush;

    /// <summary>
    /// Plays the hit animation on layer 0 and removes one point of health; Update, not this method,
    /// triggers Death. Example: base health 3 with the slicer's 0.9 multiplier gives 2.7, then 1.7,
    /// then 0.7, and the third hit leaves -0.3, which is at or below 0.5.
    /// </summary>
    public void TakeDamage()
    {
        playerAnim.Play("Rogue_hit_01", 0);
        health -= 1f;
        // The display rounds to a whole number, so 1.7 shows as 2 and 0.4 as 0.
        healthTxt.text = string.Empty + Mathf.RoundToInt(health);
    }

    /// <summary>
    /// Adds one kill and score points: 1 base, plus 5 with the cutthroat suit, plus 2 for the
    /// slicer or 4 for the bonescraper. Example: cutthroat with bonescraper gives 5 + 4 + 1 = 10
    /// per call.
    /// </summary>
    public void GainScore()
    {
        kills++;
        if (equipped2 == "cutthroat")
            score += 5;
        if (equipped == "slicer")
            score += 2;
        else if (equipped == "bonescraper")
            score += 4;
        score++;
        scoreTxt.text = string.Empty + score;
    }

    private void Start()
    {
        // Stats are loaded before the health text is drawn so it shows the multiplied value.
        InitializeStats();
        // Replaces any Animator assigned in the inspector with the first one found on this object
        // or its children.
        playerAnim = GetComponentInChildren<Animator>();
        healthTxt.text = string.Empty + Mathf.RoundToInt(health);
    }

    private void Update()
    {
        // Dividing by 3 makes distance rise one unit per three seconds of play, so 30 seconds
        // shows 10.0m.
        distance += Time.deltaTime / 3f;
        distanceTxt.text = distance.ToString("0.0") + "m";

        // A threshold of 0.5 rather than 0 catches fractional health left by multipliers; the
        // check runs every frame while it holds.
        if (health <= 0.5f)
        {
            Death();
        }
    }

    /// <summary>
    /// Writes the current fields as the stored base values; only the first-run branch of
    /// InitializeStats calls it, before any multiplier is applied.
    /// </summary>
    private void UpdatePlayerStats()
    {
        PlayerPrefs.SetFloat("damage", damage);
        PlayerPrefs.SetFloat("health", health);
        PlayerPrefs.SetFloat("stamina", stamina);
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetString("equipped", equipped);
        PlayerPrefs.SetString("equipped2", equipped2);
    }

    /// <summary>
    /// Recomputes the live stats from PlayerPrefs; a stored damage of 0, which GetFloat also
    /// returns for a missing key, marks a first run.
    /// </summary>
    private void InitializeStats()
    {
        if (PlayerPrefs.GetFloat("damage") == 0)
        {
            // First run: all three multipliers start at 1 and the player gets 5000 coins;
            // movespeedM is not written here.
            PlayerPrefs.SetFloat("healthM", 1f);
            PlayerPrefs.SetFloat("staminaM", 1f);
            PlayerPrefs.SetFloat("damageM", 1f);

            damage = 1;
            health = 3;
            stamina = 12;
            movespeed = 4;
            coins = 5000;

            UpdatePlayerStats();
        }
        else
        {
            movespeed = 4;
            equipped = PlayerPrefs.GetString("equipped");
            equipped2 = PlayerPrefs.GetString("equipped2");

            // Stored values stay as bases and multipliers apply only to the fields, so repeated
            // calls do not compound. Example: stored health 3 with healthM 1.1 gives 3.3 on every
            // call.
            health = PlayerPrefs.GetFloat("health") * PlayerPrefs.GetFloat("healthM");
            // Only the air suit reads movespeedM, so 4 becomes 3.4 with the 0.85 that Air stores;
            // other suits keep 4 even while movespeedM is still stored.
            if (equipped2 == "air")
            {
                movespeed *= PlayerPrefs.GetFloat("movespeedM");
            }

            stamina = PlayerPrefs.GetFloat("stamina") * PlayerPrefs.GetFloat("staminaM");
            damage = PlayerPrefs.GetFloat("damage") * PlayerPrefs.GetFloat("damageM");
            coins = PlayerPrefs.GetInt("coins");
            score = 0;

            // An empty string, which GetString also returns for a missing key, leaves the suit
            // objects as they are; an unrecognised name disables all of them.
            if (equipped2 != string.Empty)
            {
                DisableSuits();

                if (equipped2 == "earth")
                {
                    earth.SetActive(true);
                }
                else if (equipped2 == "green")
                {
                    green.SetActive(true);
                }
                else if (equipped2 == "air")
                {
                    air.SetActive(true);
                }
                else if (equipped2 == "cutthroat")
                {
                    cutthroat.SetActive(true);
                }
                else if (equipped2 == "samurai")
                {
                    samurai.SetActive(true);
                }
                else if (equipped2 == "overlord")
                {
                    overlord.SetActive(true);
                }
            }
            // Knife objects follow the same rule, driven by equipped.
            if (equipped != string.Empty)
            {
                DisableKnives();
                if (equipped == "slicer")
                {
                    slicer.SetActive(true);
                }
                else if (equipped == "bonescraper")
                {
                    bonescraper.SetActive(true);
                }
                else if (equipped == "silence")
                {
                    silence.SetActive(true);
                }
                else if (equipped == "phantomsteel")
                {
                    phantomsteel.SetActive(true);
                }
                else if (equipped == "theend")
                {
                    theend.SetActive(true);
                }
                else if (equipped == "bloodrush")
                {
                    bloodrush.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Raises the stored base health by 5% and reloads; the coins written are the current field,
    /// unchanged here. Example: base 3 becomes 3.15, and with healthM 1.1 the live health is 3.465.
    /// </summary>
    public void BuyHealth()
    {
        PlayerPrefs.SetFloat("health", PlayerPrefs.GetFloat("health") * 1.05f);
        PlayerPrefs.SetInt("coins", coins);
        // Reloading also resets score to 0 and re-applies the suit and knife objects.
        InitializeStats();
    }

    /// <summary>
    /// Raises stored base stamina by 1.5%, so 12 becomes 12.18, then reloads.
    /// </summary>
    public void BuyStamina()
    {
        PlayerPrefs.SetFloat("stamina", PlayerPrefs.GetFloat("stamina") * 1.015f);
        PlayerPrefs.SetInt("coins", coins);
        InitializeStats();
    }

    /// <summary>
    /// Raises stored base damage by 15%, so 1 becomes 1.15, then reloads.
    /// </summary>
    public void BuyDamage()
    {
        PlayerPrefs.SetFloat("damage", PlayerPrefs.GetFloat("damage") * 1.15f);
        PlayerPrefs.SetInt("coins", coins);
        InitializeStats();
    }

    /// <summary>
    /// Hides all six suit objects so InitializeStats can then show just one.
    /// </summary>
    public void DisableSuits()
    {
        earth.SetActive(false);
        green.SetActive(false);
        air.SetActive(false);
        cutthroat.SetActive(false);
        samurai.SetActive(false);
        overlord.SetActive(false);
    }

    /// <summary>
    /// Hides all six knife objects so InitializeStats can then show just one.
    /// </summary>
    public void DisableKnives()
    {
        slicer.SetActive(false);
        bonescraper.SetActive(false);
        silence.SetActive(false);
        phantomsteel.SetActive(false);
        theend.SetActive(false);
        bloodrush.SetActive(false);
    }

    /// <summary>
    /// Buys or re-equips the slicer knife. The price check is strict, so exactly 1000 coins is not
    /// enough, but an owned flag of 1 skips it. The first purchase sets the flag, passes the
    /// negated price to PauseScript.SpendDiamonds and unlocks the achievement; every successful
    /// call then equips the knife, sets its three multipliers and reloads stats. The other knife
    /// and suit methods follow this pattern with their own prices.
    /// </summary>
    public void Slicer()
    {
        if (coins > 1000 || PlayerPrefs.GetInt("slicer") == 1)
        {
            if (PlayerPrefs.GetInt("slicer") != 1)
            {
                PlayerPrefs.SetInt("slicer", 1);
                pauseScript.SpendDiamonds(-1000);
                GPGScript.UnlockAchievement(GPGSIds.achievement_silver_slicer);
            }

            PlayerPrefs.SetString("equipped", "slicer");
            // Knife methods overwrite all three multipliers, including staminaM, which Earth also
            // sets, so whichever of them runs last decides staminaM.
            PlayerPrefs.SetFloat("damageM", 1f);
            PlayerPrefs.SetFloat("healthM", .9f);
            PlayerPrefs.SetFloat("staminaM", 1.1f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Silence and PhantomSteel set the same damage and health multipliers and differ in price and
    /// in staminaM (1.1 against 1.2).
    /// </summary>
    public void Silence()
    {
        if (coins > 3000 || PlayerPrefs.GetInt("silence") == 1)
        {
            if (PlayerPrefs.GetInt("silence") != 1)
            {
                PlayerPrefs.SetInt("silence", 1);
                pauseScript.SpendDiamonds(-3000);
                GPGScript.UnlockAchievement(GPGSIds.achievement_silence);
            }
            PlayerPrefs.SetString("equipped", "silence");
            PlayerPrefs.SetFloat("damageM", 1.2f);
            PlayerPrefs.SetFloat("healthM", 1.1f);
            PlayerPrefs.SetFloat("staminaM", 1.1f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Besides its multipliers, this knife adds 4 to each GainScore call.
    /// </summary>
    public void Bonescraper()
    {
        if (coins > 2000 || PlayerPrefs.GetInt("bonescraper") == 1)
        {
            if (PlayerPrefs.GetInt("bonescraper") != 1)
            {
                PlayerPrefs.SetInt("bonescraper", 1);
                pauseScript.SpendDiamonds(-2000);
                GPGScript.UnlockAchievement(GPGSIds.achievement_bonescraper);
            }
            PlayerPrefs.SetString("equipped", "bonescraper");
            PlayerPrefs.SetFloat("damageM", 1.1f);
            PlayerPrefs.SetFloat("healthM", 1f);
            PlayerPrefs.SetFloat("staminaM", 1.2f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    public void PhantomSteel()
    {
        if (coins > 4000 || PlayerPrefs.GetInt("phantomsteel") == 1)
        {
            if (PlayerPrefs.GetInt("phantomsteel") != 1)
            {
                PlayerPrefs.SetInt("phantomsteel", 1);
                pauseScript.SpendDiamonds(-4000);
                GPGScript.UnlockAchievement(GPGSIds.achievement_phantomsteel);
            }
            PlayerPrefs.SetString("equipped", "phantomsteel");
            PlayerPrefs.SetFloat("damageM", 1.2f);
            PlayerPrefs.SetFloat("healthM", 1.1f);
            PlayerPrefs.SetFloat("staminaM", 1.2f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Shares the 7500 price with the samurai suit; its 1.3 damage multiplier is the highest among
    /// the knives.
    /// </summary>
    public void TheEnd()
    {
        if (coins > 7500 || PlayerPrefs.GetInt("theend") == 1)
        {
            if (PlayerPrefs.GetInt("theend") != 1)
            {
                PlayerPrefs.SetInt("theend", 1);
                pauseScript.SpendDiamonds(-7500);
                GPGScript.UnlockAchievement(GPGSIds.achievement_the_end);
            }
            PlayerPrefs.SetString("equipped", "theend");
            PlayerPrefs.SetFloat("damageM", 1.3f);
            PlayerPrefs.SetFloat("healthM", 1.1f);
            PlayerPrefs.SetFloat("staminaM", 1.1f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// The check coins &gt; 9999 makes 10000 the smallest amount that buys it; its 0.8 health
    /// multiplier turns base health 3 into 2.4.
    /// </summary>
    public void BloodRush()
    {
        if (coins > 9999 || PlayerPrefs.GetInt("bloodrush") == 1)
        {
            if (PlayerPrefs.GetInt("bloodrush") != 1)
            {
                PlayerPrefs.SetInt("bloodrush", 1);
                pauseScript.SpendDiamonds(-9999);
                GPGScript.UnlockAchievement(GPGSIds.achievement_bloodrush);
            }
            PlayerPrefs.SetString("equipped", "bloodrush");
            PlayerPrefs.SetFloat("damageM", 1.25f);
            PlayerPrefs.SetFloat("healthM", .8f);
            PlayerPrefs.SetFloat("staminaM", 1.2f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Suits write equipped2 rather than equipped, so a suit and a knife are worn together. Earth
    /// sets staminaM to 1.5, replacing the knife's value until a knife is chosen again.
    /// </summary>
    public void Earth()
    {
        if (coins > 500 || PlayerPrefs.GetInt("earth") == 1)
        {
            if (PlayerPrefs.GetInt("earth") != 1)
            {
                PlayerPrefs.SetInt("earth", 1);
                pauseScript.SpendDiamonds(-500);
                GPGScript.UnlockAchievement(GPGSIds.achievement_earth_suit);
            }
            PlayerPrefs.SetString("equipped2", "earth");
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetFloat("staminaM", 1.5f);

            InitializeStats();
        }
    }

    /// <summary>
    /// Sets no multiplier, so its effect here is the stored suit name and the suit object
    /// InitializeStats shows.
    /// </summary>
    public void Green()
    {
        if (coins > 1500 || PlayerPrefs.GetInt("green") == 1)
        {
            if (PlayerPrefs.GetInt("green") != 1)
            {
                PlayerPrefs.SetInt("green", 1);
                pauseScript.SpendDiamonds(-1500);
                GPGScript.UnlockAchievement(GPGSIds.achievement_green_suit);
            }
            PlayerPrefs.SetString("equipped2", "green");
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Stores movespeedM 0.85, which InitializeStats applies only while equipped2 is "air".
    /// </summary>
    public void Air()
    {
        if (coins > 2500 || PlayerPrefs.GetInt("air") == 1)
        {
            if (PlayerPrefs.GetInt("air") != 1)
            {
                PlayerPrefs.SetInt("air", 1);
                pauseScript.SpendDiamonds(-2500);
                GPGScript.UnlockAchievement(GPGSIds.achievement_air_suit);
            }
            PlayerPrefs.SetString("equipped2", "air");
            PlayerPrefs.SetFloat("movespeedM", .85f);
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Its effect lies in GainScore, which adds 5 per call while it is equipped.
    /// </summary>
    public void Cutthroat()
    {
        if (coins > 5000 || PlayerPrefs.GetInt("cutthroat") == 1)
        {
            if (PlayerPrefs.GetInt("cutthroat") != 1)
            {
                PlayerPrefs.SetInt("cutthroat", 1);
                pauseScript.SpendDiamonds(-5000);
                GPGScript.UnlockAchievement(GPGSIds.achievement_cutthroat);
            }
            PlayerPrefs.SetString("equipped2", "cutthroat");
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Like Green, sets no multiplier.
    /// </summary>
    public void Samurai()
    {
        if (coins > 7500 || PlayerPrefs.GetInt("samurai") == 1)
        {
            if (PlayerPrefs.GetInt("samurai") != 1)
            {
                PlayerPrefs.SetInt("samurai", 1);
                pauseScript.SpendDiamonds(-7500);
                GPGScript.UnlockAchievement(GPGSIds.achievement_samurai);
            }
            PlayerPrefs.SetString("equipped2", "samurai");
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Needs more than 10000 coins; while it is worn, ThrowDagger lands a hit only when
    /// Random.value exceeds 0.9.
    /// </summary>
    public void Overlord()
    {
        if (coins > 10000 || PlayerPrefs.GetInt("overlord") == 1)
        {
            if (PlayerPrefs.GetInt("overlord") != 1)
            {
                PlayerPrefs.SetInt("overlord", 1);
                pauseScript.SpendDiamonds(-10000);
                GPGScript.UnlockAchievement(GPGSIds.achievement_overlord);
            }
            PlayerPrefs.SetString("equipped2", "overlord");
            PlayerPrefs.SetInt("coins", coins);
            InitializeStats();
        }
    }

    /// <summary>
    /// Runs from Update once health is at or below 0.5. Coins gain the score plus the distance
    /// rounded up, so score 12 and 7.2m add 12 + 8 = 20.
    /// </summary>
    private void Death()
    {
        coins += score + Mathf.CeilToInt(distance);

        // Each diamond achievement is advanced by the score alone, not by the coins earned.
        GPGScript.IncrementAchievement(GPGSIds.achievement_500_diamonds, score);
        GPGScript.IncrementAchievement(GPGSIds.achievement_1000_diamonds, score);
        GPGScript.IncrementAchievement(GPGSIds.achievement_5000_diamonds, score);
        GPGScript.IncrementAchievement(GPGSIds.achievement_7500_diamonds, score);
        GPGScript.IncrementAchievement(GPGSIds.achievement_10000_diamonds, score);

        // Coins are saved before the scene change; LoadScene returns, so the remaining steps still
        // run on this object.
        PlayerPrefs.SetInt("coins", coins);
        SceneManager.LoadScene("main");
        pauseScript.DoPause();

        // The quest receives kills, the same score-plus-distance total added to coins, and the
        // layouts count kept by Spawner.
        pauseScript.ExecuteQuest(kills, score + Mathf.CeilToInt(distance), layouts);

        // GetInt returns 0 when no high score is stored, so the first positive score is recorded.
        if (PlayerPrefs.GetInt("highscore") < score)
        {
            PlayerPrefs.SetInt("highscore", score);
            highScore.text = "HighScore: " + score;

            // Scores above 100 go to the legends board; exactly 100 goes to aspirants.
            if (score > 100)
            {
                GPGScript.AddScoreToLeaderboard(GPGSIds.leaderboard_legends, score);
            }
            else
                GPGScript.AddScoreToLeaderboard(GPGSIds.leaderboard_aspirants, score);
        }
    }
}
