namespace GooglePlayGames.BasicApi
{
    /*
     * Determines whether a friends leaderboard or the global one is shown by
     * default.
     */

    public enum LeaderboardCollection
    {
        /// <summary>
        /// Numbering starts at 1, so default(LeaderboardCollection), which is 0, is not a member.
        /// </summary>
        Public = 1,
        Social = 2,
    }
}
