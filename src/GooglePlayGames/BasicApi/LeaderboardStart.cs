namespace GooglePlayGames.BasicApi
{
    /*  
     * Determines how leaderboard scores are ordered by default.
     */

    public enum LeaderboardStart
    {
        TopScores = 1,
        /// <summary>
        /// Implicitly 2, the value after TopScores = 1.
        /// </summary>
        PlayerCentered
    }
}
