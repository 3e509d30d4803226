namespace GooglePlayGames.BasicApi
{
    /*
     * Time spans for leaderboards.  Determines which time (daily, weekly, or
     * all time) is shown by default.
     */

    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Starts at 1, so an uninitialised value of 0 matches no time span.
        /// </summary>
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }
}
