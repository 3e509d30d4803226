using UnityEngine;
using Xunit;

public class ProgressTests : Game
{
    [Fact]
    public void FirstStartWritesBaseStatsAndCoinsThatALaterStartReads()
    {
        Start();
        Assert.Equal(5000, PlayerPrefs.GetInt("coins"));
        Assert.Equal(new[] { 1f, 3f, 12f }, new[] { PlayerPrefs.GetFloat("damage"), PlayerPrefs.GetFloat("health"), PlayerPrefs.GetFloat("stamina") });

        PlayerPrefs.SetInt("coins", 1234);
        Start();
        Assert.Equal(1234, Stats.coins);
        Assert.Equal(3f, Stats.health);
        Assert.Equal("Diamonds:1234", Pause.coinsText.text);
    }
}
