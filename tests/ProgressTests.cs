/*
 * Checks what is saved across starts and bought in the shop, calling Start without unpausing and
 * pressing the PauseScript buttons directly. Purchases are checked only after some frames have
 * run, against Stats and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : Game
{
    [Fact]
    public void FirstStartWritesBaseStatsAndCoinsThatALaterStartReads()
    {
        Start();
        // A first start on empty prefs writes 5000 coins and base damage 1, health 3 and stamina
        // 12.
        Assert.Equal(5000, PlayerPrefs.GetInt("coins"));
        Assert.Equal(new[] { 1f, 3f, 12f }, new[] { PlayerPrefs.GetFloat("damage"), PlayerPrefs.GetFloat("health"), PlayerPrefs.GetFloat("stamina") });

        PlayerPrefs.SetInt("coins", 1234);
        Start();
        Assert.Equal(1234, Stats.coins);
        Assert.Equal(3f, Stats.health);
        Assert.Equal("Diamonds:1234", Pause.coinsText.text);
    }

    [Fact]
    public void ShopShowsStatsAndUpgradesThemOverTwoHundredCoins()
    {
        Start();
        Pause.Shop();
        Assert.True(Pause.shopPanel.activeSelf);
        Assert.Equal(new[] { "3.0", "1.0", "12.0" }, new[] { Pause.healthText.text, Pause.damageText.text, Pause.staminaText.text });

        // Three buys at 200 each leave 4400; health gains 5%, stamina 1.5% and damage 0.15.
        Pause.BuyHealth();
        Pause.BuyStamina();
        Pause.BuyDamage();
        Run(20);
        Assert.Equal(4400, Stats.coins);
        Assert.Equal(3.15f, PlayerPrefs.GetFloat("health"), 4);
        Assert.Equal(12.18f, PlayerPrefs.GetFloat("stamina"), 4);
        Assert.Equal(1.15f, PlayerPrefs.GetFloat("damage"), 4);
        Assert.Equal(3.15f, Stats.health, 4);

        // Exactly 200 coins buys nothing, so the price must be exceeded.
        Stats.coins = 200;
        Pause.BuyHealth();
        Run(20);
        Assert.Equal(200, Stats.coins);
        Assert.Equal(3.15f, PlayerPrefs.GetFloat("health"), 4);
    }

    static void AssertShown(params GameObject[] shown)
    {
        GameObject[] items = { Stats.earth, Stats.green, Stats.air, Stats.cutthroat, Stats.samurai, Stats.overlord, Stats.slicer, Stats.bonescraper, Stats.silence, Stats.phantomsteel, Stats.theend, Stats.bloodrush };
        Assert.Equal(shown, items.Where(i => i.activeSelf));
    }

    [Fact]
    public void ItemsAreBoughtOverTheirPriceAndEquippedFreeOnceOwned()
    {
        Start();
        Pause.Shop();
        Pause.KnivesPanel();
        Assert.True(Pause.knivesPanel.activeSelf);
        // The silencer buys slicer for 1000; wearing it scales health from 3 to 2.7 and stamina
        // from 12 to 13.2, and returns to the shop panel.
        Pause.SilverSilencer();
        Run(30);
        Assert.Equal(1, PlayerPrefs.GetInt("slicer"));
        Assert.Equal(4000, Stats.coins);
        Assert.Equal(2.7f, Stats.health, 4);
        Assert.Equal(13.2f, Stats.stamina, 4);
        AssertShown(Stats.slicer);
        Assert.True(Pause.shopPanel.activeSelf);
        Assert.False(Pause.knivesPanel.activeSelf);

        // The two items cost 2500 together; bonescraper replaces slicer, so only earth and
        // bonescraper show.
        Pause.Bonescraper();
        Pause.Earth();
        Run(60);
        Assert.Equal(1500, Stats.coins);
        Assert.Equal(18f, Stats.stamina, 4);
        Assert.Equal(1.1f, Stats.damage, 4);
        AssertShown(Stats.earth, Stats.bonescraper);

        // With 1500 coins green is not bought, while the owned slicer is equipped again for free.
        Pause.Green();
        Pause.SilverSilencer();
        Run(10);
        Assert.Equal(1500, Stats.coins);
        Assert.Equal(0, PlayerPrefs.GetInt("green"));
        Assert.Equal("slicer", Stats.equipped);

        // A new start keeps slicer and earth worn, with slicer's health and stamina.
        Start();
        Assert.Equal(2.7f, Stats.health, 4);
        Assert.Equal(13.2f, Stats.stamina, 4);
        AssertShown(Stats.earth, Stats.slicer);
    }
}
