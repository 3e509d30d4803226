/*
 * Tests a single run from the paused opening screen: running and the camera, touch and key jumps
 * and throws, stamina, the spawner and quitting. Each test starts the shared game with Start or
 * Play, steps it with Run and asserts on the player, the camera, the hero's stamina and the pause
 * panels.
 */
using UnityEngine;
using Xunit;

public class RunTests : Game
{
    [Fact]
    public void OpensPausedWithQuestAndHintAndEscapeToggles()
    {
        Start();
        Run(10);
        Assert.True(Pause.isPaused);
        // The game opens paused, so the player has not moved after ten steps.
        Assert.Equal(0f, Find("Player").transform.position.x);
        Assert.StartsWith("Quest available until", Pause.questText.text);
        Assert.Contains("Far left- small jump", Pause.powerUpText.text);

        Pause.UnPause();
        Assert.Equal(1f, Time.timeScale);
        Key(KeyCode.Escape, 1);
        Assert.True(Pause.isPaused);
        Assert.True(Pause.pausePanel.activeSelf);
        Key(KeyCode.Escape, 1);
        Assert.False(Pause.isPaused);

        // With a high score of 10, the control hint is no longer shown.
        PlayerPrefs.SetInt("highscore", 10);
        Start();
        Assert.Equal(string.Empty, Pause.powerUpText.text);
    }

    [Fact]
    public void HeroRunsWithTheCameraAheadAndDistanceGrows()
    {
        Play();
        Run(150);
        Assert.Equal(8f, Body.velocity.x);
        // Each step counts as 0.02 seconds at 8 units per second, so 150 steps give 24 units.
        Assert.Equal(150 * 0.02f * 8f, Find("Player").transform.position.x, 1);
        float camera = Find("Main Camera").transform.position.x;
        Assert.Equal(Find("Player").transform.position.x + 10f, camera, 1);
        // Multiplying by 40 must give a whole number, so the camera's x sits on a 1/40-unit grid.
        Assert.Equal(camera * 40f, Mathf.Round(camera * 40f), 3);
        Assert.Equal("1.0m", Stats.distanceTxt.text);
    }

    [Fact]
    public void TouchesJumpSmallOrBigForStaminaOnlyFromTheGround()
    {
        Play();
        Touch(100f);
        Assert.Equal(10f, Hero.stamina);
        Run(1);
        // The 55 launch speed of the small jump, less the 1.962 taken off in one step.
        Assert.Equal(55f - 1.962f, Body.velocity.y, 2);
        Touch(500f);
        // A second touch while in the air does not jump; stamina only refills, by about 0.05 a
        // step.
        Assert.Equal(10.1f, Hero.stamina, 3);
        Run(20);
        Assert.Equal(11.1f, Hero.stamina, 3);

        Run(100);
        Assert.InRange(Hero.stamina, 12f, 12.05f);
        Touch(500f);
        // The big jump leaves stamina 3 below the slider maximum and launches at 72.
        Assert.Equal(Hero.staminaSlider.maxValue - 3f, Hero.stamina, 3);
        Run(1);
        Assert.Equal(72f - 1.962f, Body.velocity.y, 2);
    }

    [Fact]
    public void RightTouchThrowsAKnifeForStaminaUnlessFree()
    {
        Play();
        Touch(1000f);
        Assert.Equal(1, Knives);
        Assert.Equal(10f, Hero.stamina);
        Assert.Equal("Rogue_attack_03", Find("Player").GetComponentInChildren<Animator>().state);

        Hero.stamina = 1.9f;
        Touch(1000f);
        // At 1.9 stamina, a throw is refused.
        Assert.Equal(1, Knives);

        Hero.stamina = 5f;
        Hero.powerUp = "jetpack";
        Touch(1000f);
        Assert.Equal(2, Knives);
        // With the jetpack, a throw costs no stamina.
        Assert.Equal(5f, Hero.stamina);

        Run(110);
        // After 110 steps, thrown knives no longer exist.
        Assert.Equal(0, Knives);
    }

    [Fact]
    public void KeysThrowAndJump()
    {
        Play();
        Key(KeyCode.Mouse0, 1);
        Assert.Equal(1, Knives);
        Assert.Equal(10f, Hero.stamina);

        Run(100);
        Key(KeyCode.Space, 1);
        Run(1);
        Assert.InRange(Hero.stamina, 10f, 10.05f);
        Run(1);
        Assert.Equal(55f - 1.962f, Body.velocity.y, 2);

        Run(100);
        // Holding Space for ten steps makes a big jump, which leaves stamina near 8.
        Key(KeyCode.Space, 10);
        Assert.InRange(Hero.stamina, 8f, 8.05f);
        Run(1);
        Assert.Equal(72f - 1.962f, Body.velocity.y, 2);
    }

    [Fact]
    public void SpawnerCountsALayoutAndBuildsOneAhead()
    {
        Play();
        Contact("Player", "Spawner");
        Run(1);
        Assert.Equal(1, Stats.layouts);
        Spawner[] spawners = UnityEngine.Object.FindObjectsOfType<Spawner>();
        Assert.Equal(2, spawners.Length);
        // The new spawner's x is written as 10 plus the 62-unit offset ahead of the first.
        Assert.Equal(10f + 62f, spawners[1].transform.position.x);
    }

    [Fact]
    public void QuitAsksFirst()
    {
        Start();
        Pause.Quit();
        Assert.True(Pause.quitPanel.activeSelf);
        Pause.NoQuit();
        Assert.False(Pause.quitPanel.activeSelf);
        Pause.YesQuit();
        // Only YesQuit stops the engine; NoQuit just hides the panel.
        Assert.False(Engine.running);
    }
}
