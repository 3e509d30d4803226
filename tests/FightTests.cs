/*
 * Plays the scene's combat through the Game helpers: Play starts and unpauses, Run steps frames,
 * Touch throws a knife or steers a power-up, and Contact delivers a collision between two named
 * objects. Results are read from the player's PlayerStats, controller and body and from the
 * enemies' EnemyScript. Chance rules are seeded with InitState and checked as ranges over many
 * draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : Game
{
    [Fact]
    public void EnemiesWalkHopThrowAndHurtOnContact()
    {
        Play();
        float runner = Runner.transform.position.x, hop = 0f;
        for (int i = 0; i < 150; i++)
        {
            Run(1);
            hop = Math.Max(hop, Find("Jumper").transform.position.y);
        }
        // The runner moves 0.025 a frame, so 3.75 over 150 frames, checked to two decimals.
        Assert.Equal(runner + 150 * 0.025f, Runner.transform.position.x, 2);
        Assert.True(hop > 1f);
        Assert.NotNull(Find("Dagger(Clone)"));
        Assert.Equal(1f, Runner.enemyHealth);

        // From health 3, the runner's touch leaves health 2 and movespeed 2; the contact sent with
        // false then sets movespeed to 4, or to 3.4 with air as equipped2.
        Contact("Player", "Runner");
        Assert.Equal(2f, Stats.health);
        Assert.Equal(2f, Stats.movespeed);
        Engine.Contact(Find("Player"), Find("Runner"), false);
        Assert.Equal(4f, Stats.movespeed);
        Stats.equipped2 = "air";
        Engine.Contact(Find("Player"), Find("Runner"), false);
        Assert.Equal(3.4f, Stats.movespeed);
        Contact("Dagger(Clone)", "Player");
        Assert.Equal(1f, Stats.health);

        // At score 30, touching the spawner makes, one frame later, an enemy with 3 health.
        Stats.score = 30;
        Contact("Player", "Spawner");
        Run(1);
        Assert.Equal(3f, UnityEngine.Object.FindObjectsOfType<EnemyScript>().Last().enemyHealth);
    }

    [Fact]
    public void OverlordTakesAboutOneHitInTen()
    {
        Play();
        UnityEngine.Random.InitState(1);
        Stats.equipped2 = "overlord";
        Stats.health = 1000f;
        // 400 hits, half from the runner and half from a dagger thrown during the 150 frames; a
        // loss of 20 to 60 passes.
        for (int i = 0; i < 200; i++)
            Contact("Player", "Runner");
        Run(150);
        for (int i = 0; i < 200; i++)
            Contact("Dagger(Clone)", "Player");
        Assert.InRange(1000f - Stats.health, 20f, 60f);
    }

    [Fact]
    public void KnifeHitsKillForScore()
    {
        Play();
        Runner.enemyHealth = 2f;
        // A touch at x 1000 throws a knife; its hit takes the runner from 2 to 1, and no knife is
        // left a frame later.
        Touch(1000f);
        Contact("Knife(Clone)", "Runner");
        Run(1);
        Assert.Equal(1f, Runner.enemyHealth);
        Assert.Equal(0, Knives);
        Touch(1000f);
        Contact("Knife(Clone)", "Runner");
        Assert.True(Runner.dead);
        Assert.Equal(1, Stats.kills);
        Assert.Equal("1", Stats.scoreTxt.text);
        Assert.Equal("Rogue_death_01", Runner.GetComponent<Animator>().state);
        Run(1);

        // A dead runner ignores both knife and touch: the knife stays, health stays 3 and kills
        // stay 1.
        Touch(1000f);
        Contact("Knife(Clone)", "Runner");
        Contact("Player", "Runner");
        Run(1);
        Assert.Equal(1, Knives);
        Assert.Equal(3f, Stats.health);
        Assert.Equal(1, Stats.kills);
    }

    [Fact]
    public void GearAddsScoreAndHealth()
    {
        Play();
        Stats.equipped2 = "cutthroat";
        Stats.equipped = "bonescraper";
        // From score 0, cutthroat with bonescraper gains 10; slicer alone then adds 3.
        Stats.GainScore();
        Assert.Equal(10, Stats.score);
        Stats.equipped2 = string.Empty;
        Stats.equipped = "slicer";
        Stats.GainScore();
        Assert.Equal(13, Stats.score);

        Stats.equipped2 = "green";
        Stats.health = 2f;
        // 50 frames of 0.02 s make one second, in which green raises health from 2 to 2.1.
        Run(50);
        Assert.Equal(2.1f, Stats.health, 3);
    }

    /// <summary>
    /// Kills the runner by knife 400 times from the same health, counting what counted shows.
    /// </summary>
    static int Draws(string knife, float health, float enemyHealth, Func<bool> counted)
    {
        // Health, dead and enemy health are reset before each draw, so all 400 start alike; the
        // caller must have thrown a knife first.
        Stats.equipped = knife;
        int count = 0;
        for (int i = 0; i < 400; i++)
        {
            Stats.health = health;
            Runner.dead = false;
            Runner.enemyHealth = enemyHealth;
            Contact("Knife(Clone)", "Runner");
            count += counted() ? 1 : 0;
        }
        return count;
    }

    [Fact]
    public void KnivesKillOutrightOrHealOnTheirChance()
    {
        Play();
        UnityEngine.Random.InitState(2);
        Touch(1000f);
        // 120 to 200 of 400 is 30% to 50%, and 260 to 340 is 65% to 85%; with enemy health 100
        // only an outright kill counts, and the heals stop at 4 and 7.
        Assert.InRange(Draws("silence", 3f, 100f, () => Runner.dead), 120, 200);
        Assert.InRange(Draws("theend", 3f, 100f, () => Runner.dead), 260, 340);
        Assert.Equal(0, Draws("slicer", 3f, 100f, () => Runner.dead));
        Assert.InRange(Draws("phantomsteel", 3f, 1f, () => Stats.health == 4f), 120, 200);
        Assert.Equal(0, Draws("phantomsteel", 4f, 1f, () => Stats.health > 4f));
        Assert.InRange(Draws("bloodrush", 6f, 1f, () => Stats.health == 7f), 260, 340);
        Assert.Equal(0, Draws("bloodrush", 7f, 1f, () => Stats.health > 7f));
    }

    [Fact]
    public void BoxGivesEachPowerUpWithFullStaminaAndItsHint()
    {
        Play();
        UnityEngine.Random.InitState(3);
        var hints = new Dictionary<string, string> { { "jetpack", "Feather" }, { "dash", "Dash" }, { "autoaim", "Quickdraw" }, { "hookshot", "Hook" } };
        var given = new HashSet<string>();
        // Stamina is set to 1 before each box so the refill shows; 40 boxes must yield all four
        // power-ups.
        for (int i = 0; i < 40; i++)
        {
            Hero.stamina = 1f;
            Contact("Player", "PowerUp");
            Assert.Equal(Hero.staminaSlider.maxValue, Hero.stamina);
            Assert.Contains(hints[Hero.powerUp], Pause.powerUpText.text);
            given.Add(Hero.powerUp);
        }
        Assert.Equal(hints.Keys.OrderBy(k => k), given.OrderBy(k => k));
    }

    static void AssertEnded()
    {
        // A finished power-up: stamina back near 10, gravity 10 and the hint cleared.
        Assert.Equal("empty", Hero.powerUp);
        Assert.InRange(Hero.stamina, 10f, 10.05f);
        Assert.Equal(10f, Body.gravityScale);
        Assert.Equal(string.Empty, Pause.powerUpText.text);
    }

    [Fact]
    public void JetpackFloatsWhileHeld()
    {
        Play();
        Hero.powerUp = "jetpack";
        Hero.stamina = 1f;
        // 24 held frames use 0.04 stamina each, taking it from 1 to 0.04 at gravity 5; the 25th
        // frame runs it out.
        for (int i = 0; i < 24; i++)
            Touch(500f, phase: TouchPhase.Stationary);
        Assert.Equal(5f, Body.gravityScale);
        Assert.True(Body.velocity.y > 1f);
        Assert.Equal(0.04f, Hero.stamina, 3);
        Touch(500f, phase: TouchPhase.Stationary);
        AssertEnded();
    }

    [Fact]
    public void DashMovesToWhereTheSwipeEnds()
    {
        Play();
        Hero.powerUp = "dash";
        // Swipe from (126, 206) to (640, 360); 25 frames later the player must be within 1 of v.x.
        Touch(126f, 206f);
        Touch(640f, 360f, TouchPhase.Ended);
        float target = Hero.v.x;
        Assert.True(Hero.dashing);
        Run(25);
        Assert.False(Hero.dashing);
        Assert.InRange(Find("Player").transform.position.x, target - 1f, target + 1f);
        Hero.stamina = 0.01f;
        Run(1);
        AssertEnded();
    }

    [Fact]
    public void QuickdrawThrowsAtAnEnemyAhead()
    {
        Play();
        Hero.powerUp = "autoaim";
        // One knife is thrown on the first frame, and no second one in ten more.
        Run(1);
        Assert.Equal(1, Knives);
        Run(10);
        Assert.Equal(1, Knives);
        Hero.stamina = 0.01f;
        Run(1);
        Assert.Equal("empty", Hero.powerUp);
        Assert.Equal(10f, Hero.stamina);
    }

    [Fact]
    public void HookshotPullsToAKilledEnemy()
    {
        Play();
        Hero.powerUp = "hookshot";
        Touch(1000f);
        // A knife kill starts the pull toward the runner, which ends within 25 frames.
        Contact("Knife(Clone)", "Runner");
        Assert.True(Hero.dashing);
        Run(25);
        Assert.False(Hero.dashing);
        Assert.True(Find("Player").transform.position.x > Runner.transform.position.x - 1f);
        Hero.stamina = 0.01f;
        Run(1);
        AssertEnded();
    }
}
