/*
 * Holds the achievement and leaderboard identifier strings that PlayerStats passes to GPGScript
 * when it unlocks items, advances progress or posts high scores.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;


public static class GPGSIds
{
    /// <summary>
    /// Unlocked by PlayerStats.Bonescraper on the first purchase of that knife; the other item
    /// achievements are unlocked the same way by their matching purchase methods.
    /// </summary>
    public const string achievement_bonescraper = "ACHIEVEMENT_ID_BONESCRAPER";
    public const string achievement_bloodrush = "ACHIEVEMENT_ID_BLOODRUSH";
    public const string achievement_the_end = "ACHIEVEMENT_ID_THE_END";
    public const string achievement_silence = "ACHIEVEMENT_ID_SILENCE";
    /// <summary>
    /// The five diamond achievements (500, 1000, 5000, 7500, 10000) are each advanced by the run's
    /// score in PlayerStats.Death.
    /// </summary>
    public const string achievement_10000_diamonds = "ACHIEVEMENT_ID_10000_DIAMONDS";
    public const string achievement_earth_suit = "ACHIEVEMENT_ID_EARTH_SUIT";
    public const string achievement_7500_diamonds = "ACHIEVEMENT_ID_7500_DIAMONDS";
    public const string achievement_purchase = "ACHIEVEMENT_ID_PURCHASE";
    public const string achievement_samurai = "ACHIEVEMENT_ID_SAMURAI";
    public const string achievement_overlord = "ACHIEVEMENT_ID_OVERLORD";
    public const string achievement_phantomsteel = "ACHIEVEMENT_ID_PHANTOMSTEEL";
    public const string achievement_green_suit = "ACHIEVEMENT_ID_GREEN_SUIT";
    public const string achievement_5000_diamonds = "ACHIEVEMENT_ID_5000_DIAMONDS";
    public const string achievement_500_diamonds = "ACHIEVEMENT_ID_500_DIAMONDS";

    /// <summary>
    /// Receives a new high score above 100; a high score of 100 or less goes to
    /// leaderboard_aspirants instead.
    /// </summary>
    public const string leaderboard_legends = "LEADERBOARD_ID_LEGENDS";
    public const string achievement_air_suit = "ACHIEVEMENT_ID_AIR_SUIT";
    public const string leaderboard_aspirants = "LEADERBOARD_ID_ASPIRANTS";
    public const string achievement_cutthroat = "ACHIEVEMENT_ID_CUTTHROAT";
    public const string achievement_silver_slicer = "ACHIEVEMENT_ID_SILVER_SLICER";
    public const string achievement_1000_diamonds = "ACHIEVEMENT_ID_1000_DIAMONDS";
}
