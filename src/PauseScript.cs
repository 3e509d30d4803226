/*
 * Runs the pause menu, shop, timed quests, screenshot sharing and ad rewards, and keeps the
 * diamond balance, quest state and timestamps in PlayerPrefs. Awake freezes time and calls Timer.
 * Timer picks a new quest once three hours have passed since the stored start time, then passes
 * the quest number to SetupQuest for display. ExecuteQuest later checks run results against that
 * same number and the ready flag. Every diamond change goes through SpendDiamonds, which saves the
 * final balance at once while the Spending coroutine counts the shown value in steps of 50.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using System.IO;
using System;

public class PauseScript : MonoBehaviour
{
    public PlayerStats playerStats;
    public Text highScore, coinsText, coinsShop, healthText, damageText, staminaText, questText, shareText, powerUpText;
    public GameObject pausePanel, slider, shopPanel, buyPanel, suitsPanel, knivesPanel, quitPanel, sharePanel;
    public bool isPaused;
    /// <summary>
    /// Set while ShareScreenshot runs, so a second share press does not start another capture.
    /// </summary>
    bool isProcessing;
    /// <summary>
    /// Mirrors OnApplicationFocus; ShareScreenshot waits on it so the reward is granted after the
    /// user comes back from the share sheet.
    /// </summary>
    bool isFocus;
    bool socialAvailable;
    /// <summary>
    /// Quest number from 1 to 7, kept in PlayerPrefs under "random" and used by both SetupQuest and
    /// ExecuteQuest.
    /// </summary>
    int random;
    /// <summary>
    /// 1 while the current quest can still be completed, 0 once done; loaded from PlayerPrefs
    /// "ready" in Awake.
    /// </summary>
    int ready;
    /// <summary>
    /// Start of the current three-hour quest window, parsed from PlayerPrefs "olddate".
    /// </summary>
    DateTime oldDate;
    DateTime untilTime;
    TimeSpan timeSpent;

    void Awake()
    {
        // The scene starts paused with time frozen, matching isPaused; UnPause sets the time scale
        // back to 1.
        Time.timeScale = 0;
        isPaused = true;
        // Stored quest state is loaded before Timer, so SetupQuest shows the saved quest unless
        // Timer rolls a new one.
        ready = PlayerPrefs.GetInt("ready");
        random = PlayerPrefs.GetInt("random");
        Timer();
        // Players whose best score is under 10 see the control hint in place of a power-up
        // description.
        if (PlayerPrefs.GetInt("highscore") < 10)
        {
            powerUpText.text = "  Far left- small jump \n Mid left- big jump \n Right touch- attack";
        }


    }
    public void Timer()
    {
        // On first use no start time is stored, so the current time is saved and sharing becomes
        // rewardable.
        if (PlayerPrefs.GetString("olddate") == string.Empty)
        {
            socialAvailable = true;
            oldDate = DateTime.Now;
            PlayerPrefs.SetString("olddate", oldDate.ToString());
        }
        oldDate = DateTime.Parse(PlayerPrefs.GetString("olddate"));
        timeSpent = DateTime.Now - oldDate;
        // A start time saved under ten seconds ago counts as new, so a first run rolls a quest at
        // once. Example: 3 h 5 min after the saved time, TotalHours is about 3.08, so a new window
        // begins.
        if (timeSpent.TotalHours >= 3 || (timeSpent.Minutes == 0 && timeSpent.Hours == 0 && timeSpent.Seconds < 10))
        {

            PlayerPrefs.SetString("olddate", DateTime.Now.ToString());
            // The integer overload excludes the upper bound, so the result is 1 to 7, matching
            // SetupQuest's cases.
            random = UnityEngine.Random.Range(1, 8);
            // Clearing the running totals stops progress on quests 4 to 6 from carrying into the
            // new quest.
            PlayerPrefs.SetInt("totalKills", 0);
            PlayerPrefs.SetInt("totalDiamonds", 0);
            PlayerPrefs.SetInt("totalLayouts", 0);
            ready = 1;
            PlayerPrefs.SetInt("ready", 1);
            PlayerPrefs.SetInt("random", random);

        }
        SetupQuest(random);
    }

    /// <summary>
    /// Shows the description for power-up 1 to 4 and clears the text for 0; any other number falls
    /// to the default message.
    /// </summary>
    public void PowerUpInfo(int number)
    {
        switch (number)
        {
            case 0:
                powerUpText.text = string.Empty;
                break;
            case 1:
                powerUpText.text = "  Feather \n- Hold to float";
                break;
            case 2:
                powerUpText.text = "  Dash \n- Swipe to dash";
                break;
            case 3:
                powerUpText.text = "  Quickdraw \n- You don't shoot";
                break;
            case 4:
                powerUpText.text = "  Hook \n- Hook an enemy";
                break;
            default:
                powerUpText.text = "Use the force Luke!";
                break;
        }
    }

    public void SetupQuest(int questNumber)
    {
        // The shown deadline is the window start plus three hours. Only the time of day is shown,
        // not the date.
        untilTime = DateTime.Parse(PlayerPrefs.GetString("olddate"));
        if (ready == 1)
        {
            switch (questNumber)
            {
                case 1:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Take down 20 enemies in a run \n Reward - 300 Diamonds";
                    break;
                case 2:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Earn 100 diamonds at once \n Reward - 300 Diamonds";
                    break;
                case 3:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Run through 5 levels in a run \n Reward - 300 Diamonds";
                    break;
                case 4:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Take down 100 enemies \n Reward - 500 Diamonds";
                    break;
                case 5:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Earn 1000 diamonds \n Reward - 500 Diamonds";
                    break;
                case 6:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Run through 50 levels \n Reward - 500 Diamonds";
                    break;
                case 7:
                    questText.text = "Quest available until " + untilTime.AddHours(3).ToShortTimeString() + "\n Beat your own record \n Reward - 750 Diamonds";
                    break;
                default:
                    questText.text = "WATER FAK \n THIS IS BAG";
                    break;
            }

        }
        else
        {
            questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();

        }
    }

    /// <summary>
    /// Call with one run's results. Quests 1 to 3 and 7 judge this run alone. Quests 4 to 6 add the
    /// run to a total in PlayerPrefs that is cleared on success.
    /// </summary>
    public void ExecuteQuest(int kills, int diamonds, int layouts)
    {
        if (ready == 1)
        {
            switch (random)
            {
                case 1:

                    if (kills >= 20)
                    {
                        SpendDiamonds(300);

                        // Only the stored flag is cleared, so the next Awake reads 0 and shows the
                        // completed text until Timer opens a new window.
                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                    }
                    break;
                case 2:
                    if (diamonds >= 100)
                    {
                        SpendDiamonds(300);

                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                    }
                    break;

                case 3:
                    if (layouts >= 5)
                    {
                        SpendDiamonds(300);

                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                    }
                    break;

                case 4:
                    // Example: 30 kills this run and 75 saved gives 105, so the quest completes.
                    // With 60 saved the sum is 90, and 90 is written back as the new total.
                    if (kills + PlayerPrefs.GetInt("totalKills") >= 100)
                    {
                        SpendDiamonds(500);

                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                        PlayerPrefs.SetInt("totalKills", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("totalKills", (PlayerPrefs.GetInt("totalKills") + kills));
                    }

                    break;
                case 5:
                    if (diamonds + PlayerPrefs.GetInt("totalDiamonds") >= 1000)
                    {
                        SpendDiamonds(500);

                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                        PlayerPrefs.SetInt("totalDiamonds", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("totalDiamonds", (PlayerPrefs.GetInt("totalDiamonds") + diamonds));
                    }

                    break;
                case 6:
                    if (layouts + PlayerPrefs.GetInt("totalLayouts") >= 50)
                    {
                        SpendDiamonds(500);

                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                        PlayerPrefs.SetInt("totalLayouts", 0);

                    }
                    else
                    {
                        PlayerPrefs.SetInt("totalLayouts", (PlayerPrefs.GetInt("totalLayouts") + layouts));
                    }

                    break;
                case 7:
                    // The run's kills must be strictly above the stored "highscore" value; an
                    // equal count does not complete the quest.
                    if (kills > PlayerPrefs.GetInt("highscore"))
                    {
                        SpendDiamonds(750);

                        PlayerPrefs.SetInt("ready", 0);
                        questText.text = "Quest Completed! \n New quest available at: " + untilTime.AddHours(3).ToShortTimeString();
                    }
                    break;
                default:
                    Debug.Log("errorzzz");
                    break;
            }
        }
    }
    void Start()
    {
        // Shows values read once from PlayerPrefs; later changes update only coinsText and
        // coinsShop, through Spending.
        highScore.text = "HighScore:" + PlayerPrefs.GetInt("highscore");
        coinsText.text = "Diamonds:" + PlayerPrefs.GetInt("coins");
        coinsShop.text = string.Empty + PlayerPrefs.GetInt("coins");
    }

    void Update()
    {
        // Escape toggles the pause state. It does nothing when no pause panel is assigned.
        if (Input.GetKeyDown(KeyCode.Escape) && isPaused == false)
        {
            if (pausePanel)
            {
                DoPause();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isPaused)
        {
            if (pausePanel)
            {
                UnPause();

            }
        }
    }
    public void DoPause()
    {
        isPaused = true;
        // A time scale of 0 stops scaled time and physics, and the slider is hidden while the
        // pause panel shows.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        slider.SetActive(false);
    }
    public void UnPause()
    {
        isPaused = false;
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        slider.SetActive(true);

    }

    /// <summary>
    /// Sets the share text first so it is on screen when the screenshot is taken a frame later.
    /// </summary>
    public void ShareButton()
    {
        shareText.text = "My best score is " + PlayerPrefs.GetInt("highscore") + "\n\nThink you can do better\n\n  Get Reikoku Ninja Run and prove it!  ";
        if (!isProcessing)
        {
            sharePanel.SetActive(true);
            StartCoroutine(ShareScreenshot());
        }
    }
    IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // Waiting for the end of the frame lets the share panel render before capture.
        yield return new WaitForEndOfFrame();

        // The screenshot is taken at twice screen resolution. The relative name is why the path
        // below is built under persistentDataPath.
        ScreenCapture.CaptureScreenshot("screenshot.png", 2);

        string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");

        // Real-time waits are used because the game may be paused at time scale 0, where scaled
        // waits would never finish.
        yield return new WaitForSecondsRealtime(0.3f);

        // The Android share intent is built only outside the editor: a send action with the PNG as
        // a file URI, a text extra, and the system chooser started from Unity's current activity.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_TEXT"), "This is great, come beat my score at \nhttps://play.google.com/store/apps/details?id=com.ExampleStudio.Game");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your highscore");
            currentActivity.Call("startActivity", chooser);
            yield return new WaitForSecondsRealtime(1f);
        }


        // Continues only once the app has focus again, so the reward comes after the share sheet
        // is closed.
        yield return new WaitUntil(() => isFocus);
        // The share reward becomes available when today is later than the quest window's start
        // date and "shared" does not already hold today's date.
        if (DateTime.Now.Date > oldDate.Date && PlayerPrefs.GetString("shared") != DateTime.Today.ToString())
        {
            socialAvailable = true;
        }
        if (socialAvailable)
        {
            SpendDiamonds(500);
            socialAvailable = false;
            // Saving today's date blocks a second reward on the same day.
            PlayerPrefs.SetString("shared", DateTime.Today.ToString());
        }

        sharePanel.SetActive(false);
        isProcessing = false;


    }
    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }
    public void Shop()
    {
        // Each stat shown is its base value times its multiplier, with one decimal. Example: 10
        // and 1.5 show "15.0".
        healthText.text = string.Empty + (PlayerPrefs.GetFloat("health") * PlayerPrefs.GetFloat("healthM")).ToString("0.0");
        damageText.text = string.Empty + (PlayerPrefs.GetFloat("damage") * PlayerPrefs.GetFloat("damageM")).ToString("0.0");
        staminaText.text = string.Empty + (PlayerPrefs.GetFloat("stamina") * PlayerPrefs.GetFloat("staminaM")).ToString("0.0");
        shopPanel.SetActive(!shopPanel.activeSelf);
    }

    public void ShowAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleAdResult });
    }
    /// <summary>
    /// Only a finished video pays out 300 diamonds. A skipped or failed ad only logs a message.
    /// </summary>
    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                SpendDiamonds(300);
                // Shows the balance as it stands now; the running Spending coroutine then counts
                // it on toward the new total.
                coinsText.text = "Diamonds:" + playerStats.coins;
                break;
            case ShowResult.Skipped:
                Debug.Log("eat ur vegetables");
                break;
            case ShowResult.Failed:
                Debug.Log("turn router on pleb");
                break;
        }
    }
    /// <summary>
    /// Closes the shop and all of its subpanels, while ItemBack keeps the main shop panel open.
    /// </summary>
    public void Back()
    {
        shopPanel.SetActive(false);
        suitsPanel.SetActive(false);
        knivesPanel.SetActive(false);
        buyPanel.SetActive(false);
    }
    public void ItemBack()
    {
        shopPanel.SetActive(true);
        suitsPanel.SetActive(false);
        knivesPanel.SetActive(false);
        buyPanel.SetActive(false);
    }

    public void ShowLeaderboards()
    {
        GPGScript.ShowLeaderboardsUI();
    }

    public void ShowAchievements()
    {
        GPGScript.ShowAchievementsUI();
    }

    //Item Panel
    public void SpendDiamonds(int value)
    {
        // Saves the final balance first, rounded away from zero to a multiple of 50 to match the
        // steps Spending takes. Example: 75 becomes (75 + 49) / 50 * 50 = 100, and -200 stays
        // -200.
        StopCoroutine(Spending(0));
        // Saved at once as the balance the steps of 50 end at, so a scene reload keeps it.
        PlayerPrefs.SetInt("coins", playerStats.coins + Math.Sign(value) * ((Math.Abs(value) + 49) / 50 * 50));
        StartCoroutine(Spending(value));
    }
    /// <summary>
    /// Moves playerStats.coins 50 at a time toward the target and refreshes both diamond texts on
    /// each step. Real-time waits keep the count running while the game is paused.
    /// </summary>
    IEnumerator Spending(int value)
    {
        if (value < 0)
        {
            while (value < 0)
            {
                playerStats.coins -= 50;
                value += 50;
                coinsShop.text = string.Empty + playerStats.coins;
                coinsText.text = "Diamonds:" + playerStats.coins;
                yield return new WaitForSecondsRealtime(1f / value);
            }
        }
        else if (value > 0)
        {
            while (value > 0)
            {
                playerStats.coins += 50;
                value -= 50;
                coinsShop.text = string.Empty + playerStats.coins;
                coinsText.text = "Diamonds:" + playerStats.coins;
                yield return new WaitForSecondsRealtime(1f / value);
            }
        }
    }
    public void BuyHealth()
    {
        // The check is strictly greater than 200, so a balance of exactly 200 cannot buy an
        // upgrade that costs 200.
        if (playerStats.coins > 200)
        {
            playerStats.BuyHealth();
            SpendDiamonds(-200);
            healthText.text = string.Empty + playerStats.health.ToString("0.0");
        }
    }
    public void BuyStamina()
    {
        if (playerStats.coins > 200)
        {
            playerStats.BuyStamina();
            SpendDiamonds(-200);
            staminaText.text = string.Empty + playerStats.stamina.ToString("0.0");
        }
    }
    public void BuyDamage()
    {
        if (playerStats.coins > 200)
        {
            playerStats.BuyDamage();
            SpendDiamonds(-200);
            damageText.text = string.Empty + playerStats.damage.ToString("0.0");
        }

    }
    /// <summary>
    /// Toggles both panels, so pressing it from the shop swaps to the suits list and pressing it
    /// again swaps back.
    /// </summary>
    public void SuitsPanel()
    {
        shopPanel.SetActive(!shopPanel.activeSelf);
        suitsPanel.SetActive(!suitsPanel.activeSelf);
    }
    public void KnivesPanel()
    {
        shopPanel.SetActive(!shopPanel.activeSelf);
        knivesPanel.SetActive(!knivesPanel.activeSelf);
    }
    public void BuyPanel()
    {
        buyPanel.SetActive(!buyPanel.activeSelf);
    }
    /// <summary>
    /// Store purchase callback. It saves the current balance, then credits the diamonds for the
    /// product id: 2000, 5000 or 12500. Unknown ids are only logged, and the buy panel is still
    /// toggled.
    /// </summary>
    public void Purchase(Product product)
    {
        if (product != null)
        {
            // Writing the balance first means SpendDiamonds adds onto the live coin count.
            PlayerPrefs.SetInt("coins", playerStats.coins);
            // Handle the specific cases based on the product ID.
            switch (product.definition.id)
            {
                case "diamonds2k":
                    SpendDiamonds(2000);
                    GPGScript.UnlockAchievement(GPGSIds.achievement_purchase);
                    break;
                case "diamonds5k":
                    SpendDiamonds(5000);
                    GPGScript.UnlockAchievement(GPGSIds.achievement_purchase);
                    break;
                case "diamonds12k":
                    SpendDiamonds(12500);
                    GPGScript.UnlockAchievement(GPGSIds.achievement_purchase);
                    break;

                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                    break;
            }

            buyPanel.SetActive(!buyPanel.activeSelf);

        }
    }

    /// <summary>
    /// Every knife and suit handler follows this pattern: apply the item through playerStats, then
    /// return to the shop. ItemBack then sets the subpanel inactive whatever the toggle before it
    /// did.
    /// </summary>
    public void SilverSilencer()
    {

        playerStats.Slicer();
        knivesPanel.SetActive(!knivesPanel.activeSelf);
        ItemBack();

    }
    public void Bonescraper()
    {
        playerStats.Bonescraper();
        knivesPanel.SetActive(!knivesPanel.activeSelf);
        ItemBack();

    }
    public void Silence()
    {
        playerStats.Silence();
        knivesPanel.SetActive(!knivesPanel.activeSelf);
        ItemBack();
    }
    public void TheEnd()
    {
        playerStats.TheEnd();
        knivesPanel.SetActive(!knivesPanel.activeSelf);
        ItemBack();
    }
    public void PhantomSteel()
    {
        playerStats.PhantomSteel();
        knivesPanel.SetActive(!knivesPanel.activeSelf);
        ItemBack();
    }
    public void Bloodrush()
    {
        playerStats.BloodRush();
        knivesPanel.SetActive(!knivesPanel.activeSelf);
        ItemBack();
    }

    public void Earth()
    {
        playerStats.Earth();
        suitsPanel.SetActive(!suitsPanel.activeSelf);
        ItemBack();

    }
    public void Cutthroat()
    {
        playerStats.Cutthroat();
        suitsPanel.SetActive(!suitsPanel.activeSelf);
        ItemBack();

    }
    public void Samurai()
    {
        playerStats.Samurai();
        suitsPanel.SetActive(!suitsPanel.activeSelf);
        ItemBack();

    }
    public void Green()
    {
        playerStats.Green();
        suitsPanel.SetActive(!suitsPanel.activeSelf);
        ItemBack();
    }
    public void Air()
    {
        playerStats.Air();
        suitsPanel.SetActive(!suitsPanel.activeSelf);
        ItemBack();
    }
    public void Overlord()
    {
        playerStats.Overlord();
        suitsPanel.SetActive(!suitsPanel.activeSelf);
        ItemBack();
    }

    public void Quit()
    {
        quitPanel.SetActive(true);
    }
    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    public void YesQuit()
    {
        Application.Quit();
    }
    public void NoQuit()
    {
        quitPanel.SetActive(false);
    }
}
