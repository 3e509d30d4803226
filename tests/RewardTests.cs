/*
 * Tests the rewards paid when a run ends: coins for the score, timed quests drawn from 1 to 7 and
 * paid after the next reload, rewarded ads, diamond packs, sharing and the Play Games reports.
 * Each test drives the shared game through its Play, Run, Die, Touch and Contact helpers, then
 * reads the saved PlayerPrefs, the Stats fields and the Pause texts. Quest state is seeded
 * directly through the "olddate", "random" and "ready" keys before Start or Play runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class RewardTests : Game
{
    [Fact]
    public void FloorEndsTheRunWithCoinsPaidAndTheHighScoreSaved()
    {
        Play();
        Run(100);
        Stats.score = 7;
        Die();
        // The 5008 expected is the 5000 starting coins, the score of 7, and one more coin for
        // ending the run.
        Assert.Equal(5000 + 7 + 1, Stats.coins);
        Assert.Equal(0, Stats.score);
        Assert.True(Pause.isPaused);
        Assert.True(Pause.pausePanel.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("HighScore:7", Pause.highScore.text);
    }

    [Fact]
    public void QuestsOneToSevenAreDrawnEveryThreeHours()
    {
        // Seeding Unity's generator makes the 60 draws repeatable, so the set of drawn quests is
        // always the same.
        UnityEngine.Random.InitState(4);
        var drawn = new HashSet<int>();
        for (int i = 0; i < 60; i++)
        {
            PlayerPrefs.DeleteAll();
            Start();
            drawn.Add(PlayerPrefs.GetInt("random"));
        }
        // Every quest from 1 to 7 must come up, and no other number may.
        Assert.Equal(Enumerable.Range(1, 7), drawn.OrderBy(q => q));

        // Parsing the formatted time drops the fractions of a second that the stored string cannot
        // hold, so later string comparisons against "olddate" match exactly.
        DateTime drawnAt = DateTime.Parse(DateTime.Now.AddHours(-2.9).ToString());
        Quest(7, drawnAt);
        Start();
        Assert.Equal(7, PlayerPrefs.GetInt("random"));
        Assert.Equal(drawnAt.ToString(), PlayerPrefs.GetString("olddate"));
        // A draw 2.9 hours old is still current, so the quest shown stays 7, with its end three
        // hours after the draw.
        Assert.Contains("until " + drawnAt.AddHours(3).ToShortTimeString() + "\n Beat your own record", Pause.questText.text);

        // At exactly three hours old, the draw has expired, so Start must store a new time.
        Quest(7, DateTime.Now.AddHours(-3));
        Start();
        Assert.NotEqual(drawnAt.ToString(), PlayerPrefs.GetString("olddate"));
        Assert.StartsWith("Quest available until " + DateTime.Parse(PlayerPrefs.GetString("olddate")).AddHours(3).ToShortTimeString(), Pause.questText.text);
    }

    /// <summary>
    /// Sets up a quest already drawn and ready, as if an earlier Start had picked it at the given
    /// time.
    /// </summary>
    static void Quest(int number, DateTime drawnAt)
    {
        PlayerPrefs.SetString("olddate", drawnAt.ToString());
        PlayerPrefs.SetInt("random", number);
        PlayerPrefs.SetInt("ready", 1);
    }

    [Fact]
    public void CompletedQuestsPayAfterTheReload()
    {
        Quest(7, DateTime.Now.AddHours(-1));
        Play();
        Touch(1000f);
        Contact("Knife(Clone)", "Runner");
        Die();
        // Quest 7 is paid 750 on top of the run's own payout of 2.
        Assert.Equal(5000 + 2 + 750, Stats.coins);
        Assert.StartsWith("Quest Completed!", Pause.questText.text);

        Quest(2, DateTime.Now.AddHours(-1));
        Play();
        // With a score of 0, quest 2 pays nothing and stays ready. At score 99 it pays 300 beside
        // the 100 for the run, and only then is "ready" cleared.
        Die();
        Assert.Equal(5752 + 1, Stats.coins);
        Assert.Equal(1, PlayerPrefs.GetInt("ready"));
        Pause.UnPause();
        Stats.score = 99;
        Die();
        Assert.Equal(5753 + 100 + 300, Stats.coins);
        Assert.Equal(0, PlayerPrefs.GetInt("ready"));

        Quest(5, DateTime.Now.AddHours(-1));
        Play();
        Die();
        // Quest 5 pays in "totalDiamonds" rather than in coins.
        Assert.Equal(1, PlayerPrefs.GetInt("totalDiamonds"));
    }

    [Fact]
    public void RewardedAdPaysOnlyWhenFinished()
    {
        Start();
        Pause.ShowAd();
        Run(10);
        // A finished ad adds 300 and saves it. After the skipped and the failed answers, the total
        // stays at 5300.
        Assert.Equal(5300, Stats.coins);
        Assert.Equal(5300, PlayerPrefs.GetInt("coins"));
        Assert.Equal("Diamonds:5300", Pause.coinsText.text);
        Advertisement.answer = ShowResult.Skipped;
        Pause.ShowAd();
        Advertisement.answer = ShowResult.Failed;
        Pause.ShowAd();
        Run(10);
        Assert.Equal(5300, Stats.coins);
    }

    [Fact]
    public void DiamondPacksPayAndUnlockThePurchaseAchievement()
    {
        Start();
        string shown = Printed(() =>
        {
            foreach (string pack in new[] { "diamonds2k", "diamonds5k", "diamonds12k", "gold" })
                Pause.Purchase(new Product { definition = new ProductDefinition { id = pack } });
            Run(260);
            Pause.ShowAchievements();
        });
        // The three packs add 2000, 5000 and 12500. "gold" is rejected with a printed message and
        // pays nothing.
        Assert.Equal(5000 + 2000 + 5000 + 12500, Stats.coins);
        Assert.Contains("Unrecognized productId \"gold\"", shown);
        Assert.Contains(GPGSIds.achievement_purchase, shown);
    }

    [Fact]
    public void ShareShowsTheHighScoreWritesTheScreenshotAndPaysOnceADay()
    {
        string screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        // The old screenshot is deleted first, so the later existence check proves that this share
        // wrote the file.
        if (File.Exists(screenshot))
            File.Delete(screenshot);
        PlayerPrefs.SetInt("highscore", 42);
        // A last date two days back makes the share reward due.
        PlayerPrefs.SetString("olddate", DateTime.Now.AddDays(-2).ToString());
        Start();
        Pause.ShareButton();
        Assert.StartsWith("My best score is 42", Pause.shareText.text);
        Assert.True(Pause.sharePanel.activeSelf);
        Run(40);
        Assert.True(File.Exists(screenshot));
        Assert.Equal(5500, Stats.coins);
        Assert.False(Pause.sharePanel.activeSelf);

        Pause.ShareButton();
        Run(40);
        // A second share in the same session adds nothing to the 5500.
        Assert.Equal(5500, Stats.coins);
    }

    [Fact]
    public void PlayGamesShowsWhatWasReported()
    {
        Play();
        Pause.Earth();
        Stats.score = 100;
        Die();
        Pause.UnPause();
        Stats.score = 101;
        Die();
        string shown = Printed(() =>
        {
            Pause.ShowAchievements();
            Pause.ShowLeaderboards();
        });
        Assert.Contains(GPGSIds.achievement_earth_suit, shown);
        foreach (string diamonds in new[] { GPGSIds.achievement_500_diamonds, GPGSIds.achievement_1000_diamonds, GPGSIds.achievement_5000_diamonds, GPGSIds.achievement_7500_diamonds, GPGSIds.achievement_10000_diamonds })
            Assert.Contains(diamonds + " ", shown);
        Assert.Contains(GPGSIds.leaderboard_aspirants + " 100", shown);
        // The two runs report to different boards: 100 to aspirants and 101 to legends.
        Assert.Contains(GPGSIds.leaderboard_legends + " 101", shown);
    }
}
